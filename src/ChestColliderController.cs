using UnityEngine;

public class ChestColliderController : MonoBehaviour {
	public float MaxX;
	public float MinX;
	public Transform Bone;
	float Normal;

	// Use this for initialization
	void Start () {
		Normal = -1f / (MaxX - MinX);
	}
	
	// Update is called once per frame
	void Update () {
		// X scale is 1 + x/(MaxX-MinX); a range of 2 with x at 1 gives 1.5.
		transform.localScale = new Vector3 (1f-Normal * Bone.transform.localPosition.x, 1f, 1f);
		

	}
}
