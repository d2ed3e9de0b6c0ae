using UnityEngine;
using Random = UnityEngine.Random;

public class Controls_Multitouch_new : MonoBehaviour {
	const float DotsShaderScale = 3.0f;
	/// <summary>
	/// \brief Game object, where you pointing to
	/// </summary>
	public GameObject cross;
	/// <summary>
	/// \brief Plane, where player can pointing
	/// </summary>
	public GameObject VerticalPlane;
	private MeshRenderer verticalPlaneRenderer;
	/// <summary>
	/// \brief Used, when you pointing to thing
	/// </summary>
	private bool crossIsOn = false;
	/// <summary>
	/// \brief Line from cross to object
	/// </summary>
	public LineRenderer[] LinesToCross;
	/// <summary>
	/// \brief Springs that was atteched
	/// </summary>
	public ConfigurableJoint[] Springs;
	// Camera related
	private Camera mainCamera;
	/// <summary>
	/// \brief User sometimes need to make sure that they cover all blue dots
	/// Each time user push something, this bool will be changed to true
	/// </summary>
	private bool somethingpressed = false;
	/// <summary>
	/// \brief Dont knew why, but unity often didn`t detected button up event
	/// if it in LateUpdate, so i use this magic bool
	/// </summary>
	private bool buttonup = false;
	/// <summary>
	/// \brief Disable pushing in surgery room
	/// </summary>
	public bool ControlsAreOff = false;
	/// <summary>
	/// \brief Its needed in cross rotating and shifting
	/// </summary>
	private bool[] tap = new bool[11];
	/// <summary>
	/// \brief Holds current managed rigidbody of touch
	/// </summary>
	private GameObject[] draggedObjects = new GameObject[11];
	private float sensitivity = 0.01f;
	// Bit mask to distribute layers by layermasks
	LayerMask staticOnly = 1 << 8;
	/// <summary>
	/// Layer bits: static is 8, movable is 0, 14 and 15 (49153), plane is 9; 65535 covers layers 0
	/// to 15.
	/// </summary>
	LayerMask movableObjects = 1 << 0 | 1 << 14 | 1 << 15;
	LayerMask verticalPlane = 1 << 9;
	LayerMask everything = 65535;
	// Use this for initialization
	void Start () {
		mainCamera = Camera.main;
		// LinesToCross and Springs need at least 11 entries, one per fingerId.
		for (int i = 0; i < 11; i++) {
			LinesToCross[i].material.SetTextureOffset ("_MainTex", Vector2.zero);
		}
		verticalPlaneRenderer = VerticalPlane.GetComponent<MeshRenderer>();
	}
	/// <summary>
	/// <para>
	/// A method that takes the object from the screen position.
	/// If the object is already used by another touch, there is nothing pick up
	/// if the object is an object that is fixed other board, the object of other styles
	/// </para>
	/// </summary>
	/// <param name="touch">
	/// touch parameter is the fingerId is used to store the object you have taken
	/// </param>
	private void PickUpItem (Touch touch) {
		RaycastHit hit = new RaycastHit ();
		// The ray ignores other layers, so movable objects behind scenery can still be picked.
		if (Physics.Raycast (mainCamera.ScreenPointToRay (touch.position).origin, mainCamera.ScreenPointToRay (touch.position).direction, out hit, 100, movableObjects)) {
			// Picked up object will be stored in separate space that will be consecrated for that touch only
			draggedObjects [touch.fingerId] = hit.collider.gameObject;
			// Check whether this object currently managed by another guy
			for (int i = 0; i < 11; i++) {
				// Another finger already holds this object, so this finger gets nothing; i = 11
				// ends the loop.
				if (i != touch.fingerId && draggedObjects[i] == draggedObjects[touch.fingerId]) {
					draggedObjects [touch.fingerId] = null;
					i = 11;
				}
			}
			// if object is hold in his place then ignore it
			if (hit.collider.GetComponent<Rotator> () != null && hit.collider.GetComponent<Rigidbody>().isKinematic == true) {
				// A Rotator body made kinematic on release is locked and cannot be picked again.
				draggedObjects [touch.fingerId] = null;
			}
		} else {
			draggedObjects [touch.fingerId] = null;
		}
		//enable physic control for this object
		if (draggedObjects [touch.fingerId] != null) {
			Rigidbody rigid = draggedObjects [touch.fingerId].GetComponent<Rigidbody>();
			if (rigid != null) {
				Springs [touch.fingerId].connectedBody = rigid;
			} else {
				draggedObjects [touch.fingerId] = null;
			}
		}
	}
	/// <summary>
	/// <para>
	/// The method makes object "fly" to the position on the screen and rotates it according to 
	/// how it is expected to be positioned
	/// </para>
	/// </summary>
	/// <param name="go">
	/// The object that will "fly" to given position
	/// </param>
	/// <param name="touch">
	///  The screen point that point where object will be flight
	///  also point where will be rotated. Object will be rotated in special way, that given point will always 
	///  see the correct side of object.
	/// </param>
	private void MoveItemToPosition (GameObject go, Touch touch) {
		RaycastHit hit = new RaycastHit();
		// Raycasting the plane behind the object
		if(Physics.Raycast (mainCamera.ScreenPointToRay (touch.position).origin, mainCamera.ScreenPointToRay (touch.position).direction, out hit, 100, verticalPlane))
		{
			// The anchor goes where the touch meets the layer 9 plane; a miss changes nothing this
			// frame.
			Springs [touch.fingerId].transform.position = hit.point;
			LinesToCross[touch.fingerId].enabled = true;
			LinesToCross[touch.fingerId].SetPosition(0, cross.transform.position);
			LinesToCross[touch.fingerId].SetPosition(1, go.transform.position);
			float magnitude = (go.transform.position - cross.transform.position).magnitude;
			// Dots repeat with length: 2 units gives a texture scale of 6.
			LinesToCross[touch.fingerId].material.mainTextureScale = new Vector2(magnitude * DotsShaderScale, 1.0f);
			RotatingConstant rotScript = go.GetComponent<RotatingConstant>();
			Quaternion toFlyRotation;
			// additional rotating - from editor
			if(rotScript != null) {
				// Turning only happens for objects with RotatingConstant; others just follow the
				// spring.
				toFlyRotation = Quaternion.Euler(rotScript.RotatingAmount);
				// main rotation
				Quaternion rot;
				// Face the cross with back as up, plus the editor offset; the body eases toward
				// this by deltaTime*5 per frame, about 0.083 at 60 fps.
				rot= Quaternion.LookRotation(cross.transform.position - go.transform.position, Vector3.back) * toFlyRotation;
				if(go.tag == "MedicalHistory")
				{
					// MedicalHistory objects face the camera instead, and the editor offset is not
					// applied.
					rot = Quaternion.LookRotation(Camera.main.transform.position - go.transform.position, Camera.main.transform.up);
				}
				// Slerping from current rotation to fromRotatin * q value
				Springs [touch.fingerId].connectedBody.MoveRotation (Quaternion.Slerp (go.transform.rotation, rot, Time.deltaTime * 5f));
			}
		}
	}
	// Cheking for control mode
	public void AnyButtonDown() {
		// Stays set until LateUpdate after a button-up, blocking cross placement.
		somethingpressed = true;
	}
	// Magic bool part
	public void AnyButtonUp() {
		buttonup = true;
	}
	/// <summary>
	/// // if gui button is up than enable it
	/// </summary>
	void LateUpdate()
	{
		if(buttonup == true)
		{
			// Cleared after Update, so a touch ending in the release frame still sees the button
			// pressed.
			somethingpressed = false;
			buttonup = false;
		}
	}
	// Update is called once per frame
	void Update () {
		// Cross will be disabled if user currently pointed on nothing
		crossIsOn = false;
		// Controls of touch system
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began) {

				tap [touch.fingerId] = true;					
				PickUpItem (touch);
			}

			if (touch.phase == TouchPhase.Ended) {
				if (tap [touch.fingerId] == true) {
					// Getting information about where you ended your tap
					RaycastHit hit = new RaycastHit ();
					// The cross moves only for an unmoved tap on layer 8 while no button is
					// pressed.
					var ray = mainCamera.ScreenPointToRay (touch.position);
					// if that point on the major screen then stay there
					if (Physics.Raycast (ray.origin, ray.direction, out hit, 100, staticOnly) && somethingpressed == false) {
						// Disable rotating and shifting if your tap was pressed on GUI
						if (touch.position.x > Screen.width * 0.1f) {
							if (touch.position.x < Screen.width * 0.9f) {
								if (touch.position.y > Screen.height * 0.1f) {
									cross.transform.position = hit.point;
									VerticalPlane.transform.position = hit.point;
								}
							}
						}
					}
				}
				// A Rotator released in its correct spot is frozen kinematic, which PickUpItem
				// then refuses.
				if (draggedObjects [touch.fingerId] != null && draggedObjects [touch.fingerId].GetComponent<Rotator> () != null && draggedObjects [touch.fingerId].GetComponent<Rotator> ().inCorrectPosition) {
					draggedObjects [touch.fingerId].GetComponent<Rigidbody>().isKinematic = true;
				}
				// take it flom managed space
				draggedObjects [touch.fingerId] = null;
				LinesToCross[touch.fingerId].enabled = false;
			}
			if (touch.phase == TouchPhase.Moved) {
				
				var draggingSomething = draggedObjects [touch.fingerId];
				if (draggingSomething != null) {
					if (tap [touch.fingerId]) {
						tap [touch.fingerId] = false;
					} 
				} else {
					// Sliding onto an object picks it up mid-gesture.
					LinesToCross[touch.fingerId].enabled = false;
					tap [touch.fingerId] = false;
					PickUpItem (touch);
				}
			}
			///move there component in touch if he have it
			if (draggedObjects [touch.fingerId] != null) {
				crossIsOn = true;
				MoveItemToPosition (draggedObjects [touch.fingerId], touch);
			} else {
				Springs [touch.fingerId].connectedBody = null;
			}
			
		}
		// The plane is shown only while some finger drags.
		if (crossIsOn) {
			verticalPlaneRenderer.enabled = true;
		} else {
			verticalPlaneRenderer.enabled = false;
		}
	}
}
