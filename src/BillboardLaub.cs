using UnityEngine;

public class BillboardLaub : MonoBehaviour {
	
	Transform mainCamTransform;
	Transform cachedTransform;
	
	
	// Use this for initialization
	void Start () {
		mainCamTransform = Camera.main.transform;
		cachedTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 planedCamVector = mainCamTransform.position - cachedTransform.position;
		// Only the height gap is kept, so the look target sits level and the sprite turns about
		// the vertical axis only.
		planedCamVector.x = planedCamVector.z = 0F;
		cachedTransform.LookAt(mainCamTransform.position - planedCamVector); 
	}
}
