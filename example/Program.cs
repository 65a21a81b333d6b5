// The host's part: builds the scene, then plays the player's actions read from standard input.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The save folder is the first argument, or a .basketball-save folder under the user's profile
// when no argument is given. CreateDirectory leaves an existing folder as it is, and the Scene
// constructor builds and wires the whole game before any input is read.
string folder = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".basketball-save");
Directory.CreateDirectory(folder);
new Scene(folder);

string line;
// Each line of standard input is one action, and the loop ends when input runs out. Words are
// split on single spaces with empties removed, so "down  1 2" reads the same as "down 1 2".
while ((line = Console.ReadLine()) != null)
{
	string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (w.Length == 0)
	{
		continue;
	}
	try
	{
		if (!Run(w))
		{
			Console.WriteLine("cannot read: " + line);
		}
	}
	catch (TargetInvocationException e)
	{
		Console.Error.WriteLine(e.InnerException);
	}
	catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException)
	{
		Console.WriteLine("cannot read: " + line);
	}
}

static bool Run(string[] w)
{
	// Numbers are parsed with the invariant culture so "0.5" reads the same on any machine. A word
	// that is not a number throws FormatException, which the loop reports as "cannot read".
	float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
	// Each case guard checks the word count, and most also check that the named object exists. A
	// failed guard falls through to the final false.
	switch (w[0])
	{
		case "wait" when w.Length == 2: Host.Run(F(1)); return true;
		case "down" when w.Length == 3: Host.PointerDown(F(1), F(2)); return true;
		case "move" when w.Length == 3: Host.PointerMove(F(1), F(2)); return true;
		case "up" when w.Length == 3: Host.PointerUp(F(1), F(2)); return true;
		case "key" when w.Length == 2 && w[1] == "space": Host.Key(KeyCode.Space); return true;
		case "refuse" when w.Length == 2 && w[1] == "sign-in": Host.SignInRefused = true; return true;
		case "press" when w.Length == 2 && Host.Find(w[1]) != null: Host.Press(Host.Find(w[1])); return true;
		// Both contact kinds take two named objects. One frame is then run so whatever the contact
		// set off gets processed.
		case "trigger" or "collide" when w.Length == 3 && Host.Find(w[1]) != null && Host.Find(w[2]) != null:
			if (w[0] == "trigger")
			{
				Host.Trigger(Host.Find(w[1]), Host.Find(w[2]));
			}
			else
			{
				Host.Collide(Host.Find(w[1]), Host.Find(w[2]));
			}
			Host.Frame();
			return true;
		// "call Type.Method args" picks the first public method with that name and exactly as many
		// parameters as there are argument words. Each word is converted to its parameter's type,
		// so "call SaveLoad.AddGem 5" calls AddGem(5). A returned IEnumerator is started as a
		// coroutine on the target, then one frame runs.
		case "call" when w.Length > 1 && Member(w[1], out var target, out var name):
			var method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == w.Length - 2);
			if (method == null)
			{
				return false;
			}
			var values = method.GetParameters().Select((p, i) => Convert.ChangeType(w[i + 2], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
			if (method.Invoke(target, values) is IEnumerator routine)
			{
				((MonoBehaviour)target).StartCoroutine(routine);
			}
			Host.Frame();
			return true;
		// A field is preferred over a property of the same name. If Member finds the component but
		// neither exists, false is returned and the object form of "show" below is not tried.
		case "show" when w.Length == 2 && Member(w[1], out var target, out var name):
			var field = target.GetType().GetField(name);
			var property = target.GetType().GetProperty(name);
			if (field == null && property == null)
			{
				return false;
			}
			Console.WriteLine(w[1] + " = " + Format(field != null ? field.GetValue(target) : property.GetValue(target)));
			return true;
		// Prints whether the object is active in the hierarchy, plus its Text content when it has
		// one.
		case "show" when w.Length == 2 && Host.Find(w[1]) != null:
			var go = Host.Find(w[1]);
			var text = go.GetComponent<Text>();
			Console.WriteLine(w[1] + (go.activeInHierarchy ? " active" : " inactive") + (text != null ? " \"" + text.text + "\"" : ""));
			return true;
	}
	return false;
}

// Splits "Type.member" at the first dot. The type is looked up in the game's assembly first, then
// as a UnityEngine type. A path with no dot, or one starting with a dot, finds nothing.
static bool Member(string path, out Component target, out string name)
{
	int dot = path.IndexOf('.');
	var type = dot > 0 ? typeof(GameManager).Assembly.GetType(path.Substring(0, dot)) ?? typeof(Camera).Assembly.GetType("UnityEngine." + path.Substring(0, dot)) : null;
	target = type != null ? Host.Find(type) : null;
	name = dot > 0 ? path.Substring(dot + 1) : null;
	return target != null;
}

// Strings match before the IEnumerable case, so they are not split into characters. Numbers use
// the invariant culture, and collections are joined with commas, formatting each element
// recursively.
static string Format(object value) => value switch
{
	null => "null",
	string s => s,
	IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
	IEnumerable list => string.Join(",", list.Cast<object>().Select(Format)),
	_ => value.ToString(),
};
