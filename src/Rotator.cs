using UnityEngine;

public class Rotator : MonoBehaviour {
	/// <summary>
	/// The spot where the item belongs.
	/// </summary>
	public Transform correctSpot;
	public float tolerance = 0.5f;
	/// <summary>
	/// True while the item lies within tolerance of correctSpot.
	/// </summary>
	public bool inCorrectPosition;

	void Update () {
		inCorrectPosition = (transform.position - correctSpot.position).magnitude < tolerance;
	}
}
