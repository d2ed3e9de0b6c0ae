using UnityEngine;

public class CrossRotating : MonoBehaviour {
	private Transform Target;
	// The spin so far, in degrees; LookAt sets the roll back to zero each frame.
	private float roll;
	// Use this for initialization
	void Start () {
		// The main camera is read once; a later camera switch is not followed.
		Target = Camera.main.transform;
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt (Target);
		roll += Time.deltaTime;
		transform.Rotate (Vector3.forward * roll, Space.Self);
	}
}
