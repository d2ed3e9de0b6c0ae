using UnityEngine;

public class AmazingWind : MonoBehaviour {
	public Rigidbody[] windable;
	
	// Use this for initialization
	void Start () {
		windable = Resources.FindObjectsOfTypeAll<Rigidbody>();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		
		for(int i = 0; i < windable.Length; i++)
		{
			// The sideways term cycles -1, 0, +1 with the index, so bodies drift apart.
			windable[i].AddForce (-Vector3.forward * 3f + Vector3.right * 2f * (i%3-1), ForceMode.Force);
			
		}
		
	}
}
