using UnityEngine;

public class Door : MonoBehaviour {
	public float angle = 90f;
	bool isOpen;

	/// <summary>
	/// Swings the door open about its vertical axis the first time; later calls leave it open.
	/// </summary>
	public void OpenDoor () {
		if (!isOpen) {
			isOpen = true;
			transform.Rotate (Vector3.up * angle);
		}
	}
}
