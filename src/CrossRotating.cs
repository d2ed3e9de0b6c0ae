using UnityEngine;

public class CrossRotating : MonoBehaviour {
	private Transform Target;
	// Use this for initialization
	void Start () {
		// The main camera is read once; a later camera switch is not followed.
		Target = Camera.main.transform;
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt (Target);
		transform.Rotate (Vector3.forward * Time.deltaTime, Space.Self);
	}
}
