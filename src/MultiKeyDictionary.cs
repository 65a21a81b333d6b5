/*
 * Maps an outer key to an inner dictionary; the indexer adds an empty inner dictionary for an
 * unseen key, while the two-key ContainsKey only reads.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!ContainsKey(key))
                Add(key, new Dictionary<T2, T3>());

            Dictionary<T2, T3> _val;
            TryGetValue(key, out _val);
            return _val;
        }
    }

    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> _val;
        TryGetValue(key1, out _val);
        // An absent outer key leaves _val null.
        if (_val == null) return false;
        return _val.ContainsKey(key2);
    }
}
