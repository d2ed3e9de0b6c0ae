using UnityEngine;

public class RotatingConstant : MonoBehaviour {
	/// <summary>
	/// Extra rotation, in Euler degrees, of the item while it is dragged.
	/// </summary>
	public Vector3 RotatingAmount;
}
