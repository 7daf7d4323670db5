/*
 * Drives the game from standard input. Main builds the scene and ticks the engine once with zero
 * time. It then reads lines until input ends, echoes each command with "> " and hands its words to
 * Run. Run picks an action by the first word: wait advances time, open and close toggle a panel,
 * show prints an object tree, set writes a member through reflection, and any other word becomes a
 * SendMessage to the object it names. A command that throws is printed as "? message" and reading
 * goes on; PlayerPrefs are saved once, after the last line.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The start: does Unity's part. It builds the scene, runs a first frame, then takes one command a
// line from standard input (see README.md) and keeps the prefs at the end.
public static class Program
{
	public static void Main ()
	{
		// The invariant culture makes float.Parse in wait and set take a dot as the decimal point,
		// whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scene.Build ();
		Engine.Tick (0f);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// The line splits into at most three parts, so the third keeps its spaces: "set Obj
			// a.b 1,2,3" gives "set", "Obj" and "a.b 1,2,3".
			string[] words = line.Trim ().Split (new[] { ' ' }, 3);
			// Blank lines and lines starting with # are skipped without an echo.
			if (words [0] == "" || words [0].StartsWith ("#"))
				continue;
			Console.WriteLine ("> " + line.Trim ());
			try {
				Run (words);
			} catch (Exception e) {
				Console.WriteLine ("? " + e.Message);
			}
		}
		PlayerPrefs.Save ();
	}

	static void Run (string[] words)
	{
		// rest is null when the line has one or two words, so the default branch then sends the
		// message with a null argument.
		string rest = words.Length > 2 ? words [2] : null;
		switch (words [0]) {
		case "wait":
			Engine.Tick (float.Parse (words [1]));
			break;
		case "open":
		case "close":
			// The verb itself picks the direction: open shows the panel and close hides it.
			UIManager.self.ShowPanel (Named (words [1]), words [0] == "open");
			break;
		case "show":
			Show (Named (words [1]).transform, "");
			break;
		case "set":
			// rest splits once more, into the member path before the first space and the value
			// text after it: "a.b 1,2" gives path {a, b} and text "1,2".
			string[] member = rest.Split (new[] { ' ' }, 2);
			Set (words [1], member [0].Split ('.'), member [1]);
			break;
		default:
			// Any other first word names an object and the second word names the method to send to
			// it, with rest as the single argument.
			Named (words [0]).SendMessage (words [1], rest);
			break;
		}
	}

	static GameObject Named (string name)
	{
		GameObject go = Scene.Find (name);
		if (go == null)
			throw new ArgumentException ("no object " + name);
		return go;
	}

	// A member of a component of that object, or a static member of that class, along a dotted path.
	static void Set (string target, string[] path, string text)
	{
		GameObject go = Scene.Find (target);
		// The owner is the first component of the named object that has a member called like the
		// first path step; if there is no such object or no such component, owner stays null and a
		// static member is used.
		object owner = go == null ? null : go.GetComponents<Component> ().FirstOrDefault (c => Member (c.GetType (), path [0]) != null);
		// For the static case the target is looked up as a type name in the game's assembly, then
		// with "UnityEngine." prefixed in the assembly that defines Input.
		Type type = owner != null ? owner.GetType () : typeof (UIManager).Assembly.GetType (target) ?? typeof (Input).Assembly.GetType ("UnityEngine." + target);
		// Each step but the last is read to reach the next owner: for path {a, b, c} it reads a,
		// then b, and c is set on the result.
		for (int i = 0; i < path.Length - 1; i++) {
			owner = Value (Member (type, path [i]), owner);
			type = owner.GetType ();
		}
		MemberInfo last = Member (type, path [path.Length - 1]);
		FieldInfo field = last as FieldInfo;
		// A member that is neither a field nor a property fails this cast, and Main reports the
		// exception as a command error.
		Type valueType = field != null ? field.FieldType : ((PropertyInfo)last).PropertyType;
		object value = Parse (text, valueType);
		if (field != null)
			field.SetValue (owner, value);
		else
			((PropertyInfo)last).SetValue (owner, value);
	}

	static MemberInfo Member (Type type, string name)
	{
		// Public and non-public, instance and static members are all searched, and the first match
		// GetMember returns is taken.
		return type.GetMember (name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).FirstOrDefault ();
	}

	static object Value (MemberInfo member, object owner)
	{
		FieldInfo field = member as FieldInfo;
		return field != null ? field.GetValue (owner) : ((PropertyInfo)member).GetValue (owner);
	}

	static object Parse (string text, Type type)
	{
		if (type.IsEnum)
			return Enum.Parse (type, text);
		if (type == typeof (Vector3)) {
			// Three zeros are appended, so missing parts become 0: "1,2" gives {1,2,0,0,0} and so
			// (1,2,0).
			float[] v = text.Split (',').Select (float.Parse).Concat (new float[3]).ToArray ();
			return new Vector3 (v [0], v [1], v [2]);
		}
		// Any other type goes through Convert.ChangeType, so ints, floats, bools and strings are
		// parsed from plain text.
		return Convert.ChangeType (text, type);
	}

	// The object and its children: active or not, label text, sprite, local position, texture.
	static void Show (Transform t, string indent)
	{
		GameObject go = t.gameObject;
		// Only values that differ from the default are printed: position when it is not zero,
		// scale when it is not one.
		string line = indent + go.name + (go.activeSelf ? "" : " (inactive)");
		if (t.localPosition.x != 0f || t.localPosition.y != 0f || t.localPosition.z != 0f)
			line += " pos" + t.localPosition;
		if (t.localScale.x != 1f || t.localScale.y != 1f || t.localScale.z != 1f)
			line += " scale" + t.localScale;
		UILabel label = go.GetComponent<UILabel> ();
		if (label != null)
			line += " text=\"" + label.text.Replace ("\n", "\\n") + "\"";
		UISprite sprite = go.GetComponent<UISprite> ();
		if (sprite != null)
			line += " sprite=" + sprite.spriteName + " fill=" + sprite.fillAmount;
		Renderer renderer = go.renderer;
		if (renderer != null && renderer.material.mainTexture != null)
			line += " texture=" + renderer.material.mainTexture.name;
		// The offset is printed only when its x part is not zero.
		if (renderer != null && renderer.material.mainTextureOffset.x != 0f)
			line += " offset=" + renderer.material.mainTextureOffset;
		Console.WriteLine (line);
		// Each level of children is indented by two more spaces.
		for (int i = 0; i < t.childCount; i++)
			Show (t.GetChild (i), indent + "  ");
	}
}
