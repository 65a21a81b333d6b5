/*
 * Shows a random entry from words on each enable, sets FadeOut after one second and hides the
 * parent a second later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class WordsOfEncouragement : MonoBehaviour
{ 
    public List<string> words = new List<string>();
    Text tex;
    public Animator anim;

    void Awake()
    {
        tex = GetComponent<Text>();
    }
    void OnEnable()
    {
        // Needs at least one entry; the upper bound is exclusive.
        tex.text = words[Random.Range(0,words.Count)];
        StartCoroutine(TurnOff());
    }

    IEnumerator TurnOff()
    {
        yield return new WaitForSeconds(1);
        anim.SetBool("FadeOut", true);
        yield return new WaitForSeconds(1);
        transform.parent.gameObject.SetActive(false);
    }
}
