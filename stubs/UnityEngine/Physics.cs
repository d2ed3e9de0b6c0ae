// Stand-in for the Unity engine (not Unity): plain physics and the camera. Box colliders are
// axis-aligned boxes of their size around the object's position; there is no gravity and no
// collision response, and only joints move bodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;

		internal Vector3 min { get { return transform.position - size / 2f; } }
		internal Vector3 max { get { return transform.position + size / 2f; } }
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public Vector3 velocity;
		public float drag;
		public float angularDrag = 0.05f;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		// A mass of 1: a force acts for one physics step.
		public void AddForce (Vector3 force, ForceMode mode) {
			velocity += force * Time.fixedDeltaTime;
		}

		public void MoveRotation (Quaternion rot) {
			transform.rotation = rot;
		}
	}

	public enum ForceMode { Force }

	public class Joint : Component {
		public Rigidbody connectedBody;
	}

	public class SpringJoint : Joint {
		public Vector3 anchor;
		public float spring;
		public float damper;
		public float maxDistance;
	}

	public class ConfigurableJoint : Joint {
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Rigidbody rigidbody { get { return collider.GetComponent<Rigidbody> (); } }
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 GetPoint (float distance) {
			return origin + direction * distance;
		}
	}

	public struct LayerMask {
		int value;

		public static implicit operator int (LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask (int value) { return new LayerMask { value = value }; }
	}

	public static class Physics {
		static HashSet<(Collider, Collider)> triggered = new HashSet<(Collider, Collider)> ();

		static BoxCollider[] Colliders () {
			return Resources.FindObjectsOfTypeAll<BoxCollider> ().Where (c => c.enabled && c.gameObject.activeSelf).ToArray ();
		}

		/// <summary>The nearest hit within maxDistance on the layers of the mask.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit { distance = float.MaxValue };
			direction = direction.normalized;
			foreach (var c in Colliders ().Where (c => (layerMask & 1 << c.gameObject.layer) != 0)) {
				// The slab test of the ray against the box.
				float near = 0f, far = maxDistance;
				for (int i = 0; i < 3; i++) {
					float a = (c.min [i] - origin [i]) / direction [i], b = (c.max [i] - origin [i]) / direction [i];
					near = Math.Max (near, Math.Min (a, b));
					far = Math.Min (far, Math.Max (a, b));
				}
				if (near <= far && near < hitInfo.distance) {
					hitInfo = new RaycastHit { point = origin + direction * near, distance = near, collider = c };
				}
			}
			return hitInfo.collider != null;
		}

		static bool Overlap (BoxCollider a, BoxCollider b) {
			for (int i = 0; i < 3; i++) {
				if (a.max [i] < b.min [i] || b.max [i] < a.min [i]) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Joints move their connected bodies; then OnTriggerEnter once as two colliders begin to
		/// overlap where either is a trigger, else OnCollisionStay on every step while they overlap.
		/// </summary>
		internal static void Step () {
			foreach (var joint in Resources.FindObjectsOfTypeAll<Joint> ().Where (j => j.gameObject.activeSelf && j.connectedBody && !j.connectedBody.isKinematic)) {
				joint.connectedBody.position = joint.transform.position;
			}
			var colliders = Colliders ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					BoxCollider a = colliders [i], b = colliders [j];
					if (a.gameObject == b.gameObject || !a.GetComponent<Rigidbody> () && !b.GetComponent<Rigidbody> () || !Overlap (a, b)) {
						continue;
					}
					if (a.isTrigger || b.isTrigger) {
						now.Add ((a, b));
						if (!triggered.Contains ((a, b))) {
							Engine.Send ("OnTriggerEnter", a.gameObject, b);
							Engine.Send ("OnTriggerEnter", b.gameObject, a);
						}
					} else {
						Engine.Send ("OnCollisionStay", a.gameObject, new Collision { gameObject = b.gameObject });
						Engine.Send ("OnCollisionStay", b.gameObject, new Collision { gameObject = a.gameObject });
					}
				}
			}
			triggered = now;
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60f;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main {
			get { return Resources.FindObjectsOfTypeAll<Camera> ().FirstOrDefault (c => c.enabled && c.gameObject.activeSelf && c.gameObject.tag == "MainCamera"); }
		}

		/// <summary>A perspective camera over Screen.width x Screen.height.</summary>
		public Ray ScreenPointToRay (Vector3 pos) {
			float h = (float)Math.Tan (fieldOfView * Math.PI / 360.0);
			var dir = new Vector3 ((2f * pos.x / Screen.width - 1f) * h * Screen.width / Screen.height, (2f * pos.y / Screen.height - 1f) * h, 1f);
			return new Ray (transform.position, transform.rotation * dir);
		}
	}
}
