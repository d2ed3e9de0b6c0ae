using UnityEngine;

public class ElectricSawRotating : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins half a turn per second about local forward, independent of frame rate.
		transform.Rotate (Vector3.forward * 180f * Time.deltaTime, Space.Self);
	}
}
