/*
 * Watches its own position each frame; the first move lights the fuse and starts a five-second
 * countdown, after which the object hides, stops colliding and activates the explosion.
 */
using UnityEngine;

public class BurgerExplosion : MonoBehaviour {
	public GameObject Fitil;
	public GameObject ExplosionSphere;
	public GameObject ExplosionParticles;
	Vector3 tr_Old_pos;
	Transform cached_Transf;
	float TimerOfDoom;
	bool EnableTimer = false;

	// Use this for initialization
	void Start () {
		cached_Transf = transform;
		tr_Old_pos = cached_Transf.position;
		TimerOfDoom = Time.time + 100000f;
	}
	
	// Update is called once per frame
	void Update () {
		if (tr_Old_pos != cached_Transf.position) {
			Fitil.SetActive (true);
			if (EnableTimer == false) {
				// Set only once, so later movement never delays the blast.
				TimerOfDoom = Time.time + 5f; 
				EnableTimer = true;
			}
		}
		if (EnableTimer == true && Time.time > TimerOfDoom) {
			GetComponent<Renderer>().enabled = false;
			// Pushes the deadline far ahead so this block stops repeating.
			TimerOfDoom = Time.time + 10000f; 
			ExplosionSphere.SetActive (true);
			ExplosionParticles.SetActive (true);
			Destroy (ExplosionParticles, 5f);

			GetComponent<Collider>().enabled = false;
				}
		tr_Old_pos = cached_Transf.position;
	}
}
