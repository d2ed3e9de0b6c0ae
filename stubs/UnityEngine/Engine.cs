// Stand-in for the Unity engine (not Unity): the player loop, levels, time, input and
// PlayerPrefs. Engine is the host's side: it registers the levels and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)> ();
		static readonly List<(string name, Action build)> levels = new List<(string, Action)> ();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame, float until)> routines = new List<(MonoBehaviour, IEnumerator, int, float)> ();
		static bool loading, inFrame;
		static int pendingLevel = -1, frameCount;
		static float fixedTimeLeft;

		/// <summary>Input of the next frame, set by the host.</summary>
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static readonly List<Touch> touches = new List<Touch> ();
		/// <summary>The labels that the last OnGUI pass drew.</summary>
		public static readonly List<string> labels = new List<string> ();
		/// <summary>Set by Application.Quit: the host ends its run.</summary>
		public static bool quitting;

		public static void AddLevel (string name, Action build) {
			levels.Add ((name, build));
		}

		internal static void LoadLevel (int index, string name = null) {
			if (index < 0 || index >= levels.Count) {
				Debug.Log ("no level " + (name ?? index.ToString ()));
				return;
			}
			if (inFrame) {
				pendingLevel = index;
				return;
			}
			foreach (var g in objects.ToArray ()) {
				DestroyNow (g);
			}
			Application.loadedLevel = index;
			Application.loadedLevelName = levels [index].name;
			loading = true;
			levels [index].build ();
			loading = false;
			foreach (var g in objects.ToArray ()) {
				Awake (g);
			}
		}

		internal static int LevelIndex (string name) {
			return levels.FindIndex (l => l.name == name);
		}

		/// <summary>Awake, outside a load, for the behaviours of an active object that have not had it.</summary>
		internal static void Awake (GameObject g) {
			if (loading || !g.active) {
				return;
			}
			foreach (var m in g.components.OfType<MonoBehaviour> ().ToArray ()) {
				if (!m.awoken) {
					m.awoken = true;
					Call (m, "Awake");
				}
			}
		}

		static void DestroyNow (Object o) {
			if (o is GameObject g) {
				g.components.ForEach (c => c.destroyed = true);
				objects.Remove (g);
			} else if (o is Component c) {
				c.gameObject.components.Remove (c);
			}
			o.destroyed = true;
		}

		static bool Runs (MonoBehaviour m) {
			return !m.destroyed && m.enabled && m.gameObject.active;
		}

		internal static MethodInfo Method (Type type, string name) {
			return type.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		/// <summary>Calls a callback by name, private ones too; one that throws is logged.</summary>
		static void Call (MonoBehaviour m, string name, object arg = null) {
			var method = Method (m.GetType (), name);
			try {
				method?.Invoke (m, method.GetParameters ().Length == 0 ? null : new [] { arg });
			} catch (TargetInvocationException e) {
				Debug.Log (m.GetType ().Name + "." + name + ": " + e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
			}
		}

		/// <summary>Calls the callback on the running behaviours of one object, or of all when g is null.</summary>
		internal static void Send (string name, GameObject g = null, object arg = null) {
			var all = (g == null ? objects.ToArray () : new [] { g }).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToArray ();
			foreach (var m in all) {
				if (!m.started && Runs (m)) {
					m.started = true;
					Call (m, "Start");
				}
			}
			foreach (var m in all) {
				if (Runs (m)) {
					Call (m, name, arg);
				}
			}
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator routine) {
			var r = (owner, routine, frameCount, 0f);
			if (Step (ref r)) {
				routines.Add (r);
			}
		}

		static bool Step (ref (MonoBehaviour owner, IEnumerator routine, int frame, float until) r) {
			if (!r.routine.MoveNext ()) {
				return false;
			}
			r.frame = frameCount;
			r.until = r.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
			return true;
		}

		/// <summary>One frame: fixed steps and physics, Start, Update, coroutines, LateUpdate, OnGUI, then due Destroys and a pending load.</summary>
		public static void Frame (float step = 1f / 60f) {
			inFrame = true;
			frameCount++;
			Time.realtimeSinceStartup += step;
			float delta = step * Time.timeScale;
			Input.Begin ();
			for (fixedTimeLeft += delta; fixedTimeLeft >= Time.fixedDeltaTime; fixedTimeLeft -= Time.fixedDeltaTime) {
				Time.deltaTime = Time.fixedDeltaTime;
				Send ("FixedUpdate");
				Physics.Step ();
			}
			Time.deltaTime = delta;
			Time.time += delta;
			Send ("Update");
			for (int i = 0; i < routines.Count; i++) {
				var r = routines [i];
				if (r.owner == null || !r.owner.gameObject.active || r.frame < frameCount && Time.time >= r.until && !Step (ref r)) {
					routines.RemoveAt (i--);
				} else {
					routines [i] = r;
				}
			}
			Send ("LateUpdate");
			labels.Clear ();
			Send ("OnGUI");
			foreach (var d in destroys.Where (d => d.due <= Time.time).ToArray ()) {
				destroys.Remove (d);
				DestroyNow (d.obj);
			}
			keys.Clear ();
			touches.Clear ();
			inFrame = false;
			if (pendingLevel >= 0) {
				int level = pendingLevel;
				pendingLevel = -1;
				LoadLevel (level);
			}
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		/// <summary>Loads at the end of the frame, or at once between frames.</summary>
		public static void LoadLevel (int index) {
			Engine.LoadLevel (index);
		}

		public static void LoadLevel (string name) {
			Engine.LoadLevel (Engine.LevelIndex (name), name);
		}

		// Nothing opens an address here: it goes to the log.
		public static void OpenURL (string url) {
			Debug.Log ("OpenURL " + url);
		}

		public static void Quit () {
			Engine.quitting = true;
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		// Unscaled; a double, so that no rounding of a float is lost between frames.
		public static double realtimeSinceStartup { get; internal set; }
	}

	public static class Input {
		static bool mouseHeld;

		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get { return Engine.touches.ToArray (); } }

		// The mouse follows the first touch, as on a phone.
		internal static void Begin () {
			if (Engine.touches.Count > 0) {
				mousePosition = Engine.touches [0].position;
				mouseHeld = Engine.touches [0].phase != TouchPhase.Ended;
			}
		}

		public static bool GetKeyDown (KeyCode key) {
			return Engine.keys.Contains (key);
		}

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && Engine.touches.Count > 0 && Engine.touches [0].phase == TouchPhase.Began;
		}

		public static bool GetMouseButton (int button) {
			return button == 0 && mouseHeld;
		}
	}

	public enum KeyCode { Alpha0, Alpha1, Alpha2, Alpha3, F1, Y }

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		static readonly SortedDictionary<string, int> prefs = new SortedDictionary<string, int> ();

		/// <summary>Every key and value, for the host.</summary>
		public static IEnumerable<KeyValuePair<string, int>> All { get { return prefs; } }

		public static int GetInt (string key, int defaultValue = 0) {
			return prefs.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			prefs [key] = value;
		}

		public static bool HasKey (string key) {
			return prefs.ContainsKey (key);
		}

		public static void DeleteAll () {
			prefs.Clear ();
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class GUI {
		public static void Label (Rect position, string text) {
			Engine.labels.Add (text);
		}
	}

	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute (string header) { }
	}

	public class TooltipAttribute : Attribute {
		public TooltipAttribute (string tooltip) { }
	}
}
