/*
 * Each frame, checks whether any object in menu is active. Normally it shows btn1 and btn2 while
 * one is and hides them otherwise, calling SetActive only on change; with invert set, it toggles
 * img's raycastTarget instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class tgShowHide : MonoBehaviour {

	public GameObject[] menu;
	public GameObject btn1;
	public GameObject btn2;

	public Image img;

	public bool invert;

	bool b;

	void Update () {

		if (!invert) {
			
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
		} else {
			
			b = false;

			foreach (GameObject go in menu) {
				if (go.activeSelf) {
					b = true;
				}
			}

			// img stops receiving pointer events while any menu is open and takes them again once
			// all are closed.
			if (b) {
				
				if (img.raycastTarget == true) {
					img.raycastTarget = false;
				}
			} else {
				
				if (img.raycastTarget == false) {
					img.raycastTarget = true;
				}
			}
		}
	}
}
