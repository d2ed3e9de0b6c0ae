/*
 * Moves this object's Rigidbody upward while it stays in contact with an object tagged "person".
 */
using UnityEngine;

public class InstrumentToTop : MonoBehaviour {

	Rigidbody rb;

	void Start () {
		rb = GetComponent<Rigidbody> ();
	}
	void OnCollisionStay(Collision coll) {
		if (coll.gameObject.tag == "person") {
			// Rises 15 units per second, scaled by the step time.
			rb.position += new Vector3 (0, 15 * Time.deltaTime, 0);
		}
	}
}
