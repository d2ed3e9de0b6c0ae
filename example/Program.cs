/*
 * Reads commands from standard input, one per line, and turns each into a call on the engine:
 * running frames, queuing key or touch input, invoking or setting component members by reflection,
 * printing an object, or editing prefs. The static constructor registers the levels before Main
 * loads index 0. Run rejoins a two-word object name and then dispatches on the first word. A
 * command's exception is caught and its message printed, so the loop goes on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does Unity's part. It registers the levels, loads level 0 and runs the commands of
/// standard input, one a line (see README.md).
/// </summary>
public static class Program {

	/// <summary>
	/// Registration order sets the indices that load uses: MainMenu is 0, Game 1 and Game2 2.
	/// </summary>
	static Program () {
		Engine.AddLevel ("MainMenu", Levels.MainMenu);
		Engine.AddLevel ("Game", () => Levels.Operation (1));
		Engine.AddLevel ("Game2", () => Levels.Operation (2));
	}

	public static void Main () {
		Application.LoadLevel (0);
		string line;
		// The loop ends at end of input, on a trimmed line reading quit, or once Application.Quit
		// sets Engine.quitting.
		while (!Engine.quitting && (line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			Run (line);
		}
	}

	/// <summary>Runs one command; one that names what isn't there prints a line saying so.</summary>
	public static void Run (string line) {
		var a = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// An object's name may hold a space, as "Main Camera" does.
		if (a.Length > 2 && Named (a [1] + " " + a [2]) != null) {
			// For example, "show Main Camera" splits into show, Main and Camera, and becomes show
			// and "Main Camera". Only the first two arguments are ever joined.
			a = new [] { a [0], a [1] + " " + a [2] }.Concat (a.Skip (3)).ToArray ();
		}
		try {
			switch (a.FirstOrDefault ()) {
			// A blank line splits into an empty array, so FirstOrDefault gives null and nothing
			// runs.
			case null:
				break;
			case "frames":
				// A quit stops the count early, and only the labels of the last OnGUI pass are
				// printed.
				for (int i = int.Parse (a [1]); i > 0 && !Engine.quitting; i--) {
					Engine.Frame ();
				}
				Engine.labels.ForEach (label => Console.WriteLine ("label: " + label));
				break;
			case "key":
				// Queued keys and touches last one frame, since Engine.Frame clears both at its
				// end.
				Engine.keys.Add (Enum.Parse<KeyCode> (a [1]));
				break;
			case "touch":
				Engine.touches.Add (new Touch { fingerId = int.Parse (a [1]), phase = Enum.Parse<TouchPhase> (a [2]), position = new Vector2 (Number (a [3]), Number (a [4])) });
				break;
			case "click":
				Click (Find (a [1]), a [2], a.Length > 3 ? a [3] : null);
				break;
			case "set":
				Set (Find (a [1]), a [2], a.Skip (3).ToArray ());
				break;
			case "show":
				Show (Find (a [1]));
				break;
			case "pref":
				PlayerPrefs.SetInt (a [1], int.Parse (a [2]));
				break;
			case "prefs":
				foreach (var pref in PlayerPrefs.All) {
					Console.WriteLine (pref.Key + " = " + pref.Value);
				}
				break;
			case "load":
				// A number picks a level by registration index, and any other text picks one by
				// name.
				if (int.TryParse (a [1], out int index)) {
					Application.LoadLevel (index);
				} else {
					Application.LoadLevel (a [1]);
				}
				break;
			default:
				Console.WriteLine ("no command " + a [0]);
				break;
			}
		} catch (Exception e) {
			// A missing argument surfaces here as an index error. For a method run by reflection,
			// the inner exception holds the method's own message.
			Console.WriteLine ((e.InnerException ?? e).Message);
		}
	}

	static float Number (string s) {
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	/// <summary>An object of the level by name, hidden ones too, or null.</summary>
	public static GameObject Named (string name) {
		// Hidden objects are found too, and the first match wins when names repeat.
		return Resources.FindObjectsOfTypeAll<GameObject> ().FirstOrDefault (g => g.name == name);
	}

	static GameObject Find (string name) {
		return Named (name) ?? throw new ArgumentException ("no object " + name);
	}

	/// <summary>Calls a public method of a script on the object, as a button's On Click does.</summary>
	static void Click (GameObject g, string name, string arg) {
		foreach (var c in g.GetComponents<Component> ()) {
			// Only name and parameter count are matched. Components are tried in order, so the
			// first method that fits is the one called.
			var method = c.GetType ().GetMethods ().FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == (arg == null ? 0 : 1));
			if (method != null) {
				// The argument text is converted to the parameter's type, for example "3" becomes
				// 3 for an int parameter.
				method.Invoke (c, arg == null ? null : new [] { Convert.ChangeType (arg, method.GetParameters () [0].ParameterType, CultureInfo.InvariantCulture) });
				return;
			}
		}
		throw new ArgumentException ("no method " + name + " on " + g.name);
	}

	/// <summary>Sets TYPE.MEMBER of a component, as the inspector does; a Vector3 is three numbers.</summary>
	static void Set (GameObject g, string path, string[] values) {
		var parts = path.Split ('.');
		var c = g.GetComponents<Component> ().FirstOrDefault (x => x.GetType ().Name == parts [0]);
		var field = c?.GetType ().GetField (parts [1]);
		var property = c?.GetType ().GetProperty (parts [1]);
		// A field of that name wins over a property. A missing component or member throws.
		var type = field?.FieldType ?? property?.PropertyType ?? throw new ArgumentException ("no member " + path + " on " + g.name);
		// For example, "set Door1 Door.angle 45" converts "45" to the float 45, while a Vector3
		// member takes three numbers.
		object value = type == typeof (Vector3) ? new Vector3 (Number (values [0]), Number (values [1]), Number (values [2])) : Convert.ChangeType (values [0], type, CultureInfo.InvariantCulture);
		if (field != null) {
			field.SetValue (c, value);
		} else {
			property.SetValue (c, value);
		}
	}

	/// <summary>The object, its transform, and each component's public fields and properties.</summary>
	static void Show (GameObject g) {
		var t = g.transform;
		Console.WriteLine (g.name + (g.activeSelf ? " (active)" : " (hidden)") + " tag " + g.tag + " layer " + g.layer);
		Console.WriteLine ("  Transform: position " + t.position + ", rotation " + t.rotation + ", localScale " + t.localScale);
		foreach (var c in g.GetComponents<Component> ().Where (c => c != t)) {
			var members = new List<string> ();
			// Walks up from the component's own type and stops before Component. DeclaredOnly
			// lists each member once, at the level that declares it.
			for (var type = c.GetType (); type != typeof (Component); type = type.BaseType) {
				const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
				members.AddRange (type.GetFields (flags).Select (f => f.Name + " " + Text (f.GetValue (c))));
				members.AddRange (type.GetProperties (flags).Select (p => p.Name + " " + Text (p.GetValue (c))));
			}
			Console.WriteLine ("  " + c.GetType ().Name + ": " + string.Join (", ", members));
		}
	}

	static string Text (object value) {
		// This test must come before the Object test, since a Material is an Object.
		if (value is Material m) {
			return "Material (color " + m.color + ", mainTextureScale " + m.mainTextureScale + ")";
		}
		if (value is UnityEngine.Object o) {
			return o == null ? "null" : o.name;
		}
		// A string is enumerable, so it is excluded and printed whole. Other collections print
		// item by item, like [a, b].
		if (value is IEnumerable items && !(value is string)) {
			return "[" + string.Join (", ", items.Cast<object> ().Select (Text)) + "]";
		}
		return value == null ? "null" : value.ToString ();
	}
}
