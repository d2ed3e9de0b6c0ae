// Stand-in for the Unity engine (not Unity): objects, components and behaviours, only as far as
// the game's scripts and the example use them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		// A destroyed object equals null and tests false, as in Unity.
		public static bool operator == (Object a, Object b) {
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }
		public override bool Equals (object o) { return o is Object u ? this == u : o == null && this == null; }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name; }

		public static void Destroy (Object o, float t = 0f) {
			Engine.destroys.Add ((o, Time.time + t));
		}

		public static T FindObjectOfType<T> () where T : Object {
			return Engine.objects.Where (g => g.activeSelf).SelectMany (g => g.components).OfType<T> ().FirstOrDefault ();
		}
	}

	public sealed class GameObject : Object {
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws for a tag that is not defined
		/// in the project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal bool active = true;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public void SetActive (bool value) {
			active = value;
			Engine.Awake (this);
		}

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this, name = name };
			components.Add (c);
			Engine.Awake (this);
			return c;
		}

		public T GetComponent<T> () where T : class {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () where T : class {
			return components.OfType<T> ().ToArray ();
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (g => g.active && g.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : class {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		/// <summary>
		/// This returns nothing, whereas Unity returns a Coroutine that can be passed to
		/// StopCoroutine.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			Engine.StartCoroutine (this, routine);
		}

		public void StartCoroutine (string methodName, object value) {
			StartCoroutine ((IEnumerator)Engine.Method (GetType (), methodName).Invoke (this, new [] { value }));
		}
	}

	/// <summary>
	/// No parenting: localPosition is position.
	/// </summary>
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public void Rotate (Vector3 eulers, Space relativeTo = Space.Self) {
			rotation = relativeTo == Space.Self ? rotation * Quaternion.Euler (eulers) : Quaternion.Euler (eulers) * rotation;
		}

		public void LookAt (Transform target) {
			LookAt (target.position);
		}

		public void LookAt (Vector3 worldPosition) {
			rotation = Quaternion.LookRotation (worldPosition - position, Vector3.up);
		}
	}

	public static class Resources {
		/// <summary>
		/// Every live object of the type, hidden ones too.
		/// </summary>
		public static T[] FindObjectsOfTypeAll<T> () where T : Object {
			// Only scene objects and their components are searched here; Unity's version also
			// returns loaded assets such as materials and sprites.
			return Engine.objects.Cast<Object> ().Concat (Engine.objects.SelectMany (g => g.components)).OfType<T> ().ToArray ();
		}
	}
}
