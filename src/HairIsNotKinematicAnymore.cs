/*
 * Once this object's Rigidbody stops being kinematic, destroys every hair Rigidbody that is still
 * kinematic, then disables itself so this happens a single time.
 */
using UnityEngine;

public class HairIsNotKinematicAnymore : MonoBehaviour
{
	private Rigidbody Cherep_rb;
	public Rigidbody[] Hair_rb;
	private int i;
	
	void Start () {
		Cherep_rb = GetComponent<Rigidbody>();
	}
	void Update () {
		if (!Cherep_rb.isKinematic){
			for( i = 0; i < Hair_rb.Length; i++)
			{
				if (Hair_rb[i].isKinematic) {
					Destroy(Hair_rb[i]); 
				}
			}
			this.gameObject.GetComponent<HairIsNotKinematicAnymore>().enabled = false;
		}
	}
}
