/*
 * Each frame, shows btn1 and btn2 while any object in menu is active and hides both otherwise,
 * calling SetActive only when a button's state must change; an empty menu keeps them hidden.
 */
using UnityEngine;

public class ShowHideUrls : MonoBehaviour {

	public GameObject[] menu;
	public GameObject btn1;
	public GameObject btn2;

	bool b;

	// Update is called once per frame
	void Update () {

		b = false;

		foreach (GameObject go in menu) {
			if (go.activeSelf) {
				b = true;
			}
		}

		if (b) {
			if (btn1.activeSelf == false) {
				btn1.SetActive (true);    
			}

			if (btn2.activeSelf == false) {
				btn2.SetActive (true);
			}

		} else {
			if (btn1.activeSelf == true) {
				btn1.SetActive (false);    
			}

			if (btn2.activeSelf == true) {
				btn2.SetActive (false);
			}
		}
	}
}
