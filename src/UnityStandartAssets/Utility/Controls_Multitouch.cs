using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandartAssets.Utility
{
	public class Controls_Multitouch : MonoBehaviour
	{
		const float k_Spring = 2500.0f;
		const float k_Damper = 13.0f;
		const float k_Drag = 12.0f;
		const float k_AngularDrag = 5.0f;
		const float k_Distance = 0.5f;
		const bool k_AttachToCenterOfMass = false;
		bool[] Tap;
		// Camera related
		Camera mainCamera;
		Vector3 PointPosition;
		public Transform MyPoint;
		public Transform VerticalPlane;
		SpringJoint[] m_SpringJoint;
		public GameObject touchObj;
		// Use this for initialization
		void Start ()
		{
			// Sized 11 and indexed by fingerId; a fingerId of 11 or more throws.
			Tap = new bool[11];
			m_SpringJoint = new SpringJoint[11];
			mainCamera = Camera.main;

		}
		
		// Update is called once per frame
		void Update ()
		{
			
			MyPoint.position = PointPosition;
			if(Input.GetMouseButtonDown(0))
			{
				// Getting information about first point of touch
				RaycastHit hit = new RaycastHit();
				Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition); 
				// Layer mask -5 clears only bit 2, so every layer but layer 2 is hit within 100
				// units.
				if (Physics.Raycast (ray.origin, ray.direction, out hit, 100, -5))
				{
					// Determining first point position
					PointPosition = hit.point;
				}
			}
			// Check all points that using now
			foreach (Touch touch in Input.touches)
			{

				if(touch.phase == TouchPhase.Began)
				{

					Tap[touch.fingerId] = true;
				}
				// When user releases his finger after a tap then point moves there
				if(touch.phase == TouchPhase.Ended)
				{
					Debug.Log("zxc");
					// Tap stays true only if no Moved phase came between Began and Ended.
					if(Tap[touch.fingerId] == true)
					{
						// Getting information about first point of touch
						RaycastHit hit = new RaycastHit();
						
						Ray ray = mainCamera.ScreenPointToRay(touch.position);
						
						if (Physics.Raycast (ray.origin, ray.direction, out hit, 100, -5))
						{	
							// Determining first point position
							PointPosition = hit.point;
						}
					}
					Tap[touch.fingerId] = false;
				}
				if(touch.phase == TouchPhase.Moved)
				{
					
					Tap[touch.fingerId] = false;
					// Getting information about first point of touch
					RaycastHit hit = new RaycastHit();					
					Ray ray = mainCamera.ScreenPointToRay(touch.position);
					
					if (Physics.Raycast (ray.origin, ray.direction, out hit, 100, -5))
					{	
						// Determining first point position
						PointPosition = hit.point;
					}
					// Only a body can be dragged.
					if (hit.rigidbody == null)
					{
						continue;
					}
					if (m_SpringJoint[touch.fingerId] == null)
					{
						
						// The first drag of this finger creates its dragger once; later drags
						// reuse it.
						var go = new GameObject("Rigidbody dragger");
						Rigidbody body = go.AddComponent<Rigidbody>();
						m_SpringJoint[touch.fingerId] = go.AddComponent<SpringJoint>();
						body.isKinematic = true;
					}
					bool dragging = m_SpringJoint[touch.fingerId].connectedBody != null;
					m_SpringJoint[touch.fingerId].transform.position = hit.point;
					m_SpringJoint[touch.fingerId].anchor = Vector3.zero;
					
					m_SpringJoint[touch.fingerId].spring = k_Spring;
					m_SpringJoint[touch.fingerId].damper = k_Damper;
					m_SpringJoint[touch.fingerId].maxDistance = k_Distance;
					m_SpringJoint[touch.fingerId].connectedBody = hit.rigidbody;
					touchObj = hit.rigidbody.gameObject;
					// The coroutine is started by name when a drag begins, with the hit distance
					// as depth; a drag under way keeps its own, which restores the saved drag.
					if (!dragging)
					{
						StartCoroutine ("DragObject", hit.distance);
					}

				}
			}

		}
		
		
		/// <summary>
		/// Raises drag on each touched body while dragging, then restores the saved values.
		/// </summary>
		IEnumerator DragObject (float distance)
		{
			foreach (Touch touch in Input.touches)
			{
				// A touch without a dragger or a body on it has nothing to drag.
				if (m_SpringJoint[touch.fingerId] == null || m_SpringJoint[touch.fingerId].connectedBody == null)
				{
					continue;
				}
				var oldDrag = m_SpringJoint[touch.fingerId].connectedBody.drag;
				var oldAngularDrag = m_SpringJoint[touch.fingerId].connectedBody.angularDrag;
				m_SpringJoint[touch.fingerId].connectedBody.drag = k_Drag;
				m_SpringJoint[touch.fingerId].connectedBody.angularDrag = k_AngularDrag;
				var mainCamera = Camera.main;
				// |x/width - 0.5| < 0.4 means x lies between 10% and 90% of the width.
				while (Input.GetMouseButton(0) && Mathf.Abs(Input.mousePosition.x/ Screen.width - 0.5f) < 0.4)
				{
					var ray = mainCamera.ScreenPointToRay(Input.mousePosition);
					// Keeps the anchor at the original hit depth along the current ray, raised by
					// 0.05.
					m_SpringJoint[touch.fingerId].transform.position = ray.GetPoint(distance) + new Vector3(0.0f, 0.05f, 0.0f);
					yield return null;
					
				}
				if (m_SpringJoint[touch.fingerId].connectedBody)
				{
					m_SpringJoint[touch.fingerId].connectedBody.drag = oldDrag;
					m_SpringJoint[touch.fingerId].connectedBody.angularDrag = oldAngularDrag;
					m_SpringJoint[touch.fingerId].connectedBody = null;
				}
			}
		}
		
	}
}
