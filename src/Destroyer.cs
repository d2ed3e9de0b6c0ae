using UnityEngine;

public class Destroyer : MonoBehaviour {
	
	/// <summary>
	/// <para>
	/// Class for debuging, since all emitated particle are sturrepetitialy
	/// and cant be managed in realtime like many effects
	/// </para>
	/// </summary>
	public float life = 1;

	void Update () {
		
		life -= Time.deltaTime;
		
		// Removed once life goes below zero; a value of 1 means about one second.
		if (life < 0)
			Destroy (gameObject);
	}
}
