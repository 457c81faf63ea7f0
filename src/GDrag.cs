/*
 * Lets the first touch drag any object tagged Dragable. A touch that begins raycasts from the main
 * camera and records the object's z distance to the camera and its gap from the touch point. Moved
 * touches then place the object at that depth, keeping the gap, and an ended or cancelled touch
 * releases it. Smash swings this object with two chained iTween rotations.
 */
using UnityEngine;

public class GDrag : MonoBehaviour {
	
	private float dist;
	private bool dragging = false;
	private Vector3 offset;
	private Transform toDrag;
	
	private Vector2 swingStartPos = Vector2.zero;
	private Vector2 swingMovePos = Vector2.zero;
	public GameObject raket_line;

	private Vector2 moveVector = Vector2.zero;

	private float distance;
	private float distanceOffset;

	public Vector2 touch_DeltaPos;
	
	
	void Awake(){
		// The float cast keeps the fraction: a 640-pixel screen gives 2.0, while integer division
		// of 1280 by 1080 would give 1.
		distanceOffset = 1280 / (float)Screen.width;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.touchCount >= 1)
		{
			var touch = Input.touches[0];
			Vector3 touchPos = touch.position;
			
			if (touch.phase == TouchPhase.Began)
			{				
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay(touchPos);
				if (Physics.Raycast(ray, out hit))
				{
					if (hit.collider.tag == "Dragable")
					{
						toDrag = hit.collider.gameObject.transform;
						dist = hit.collider.gameObject.transform.position.z - Camera.main.transform.position.z;
						Vector3 v3 = new Vector3(touchPos.x, touchPos.y, dist);						
						v3 = Camera.main.ScreenToWorldPoint(v3);
						offset = toDrag.position - v3;
						dragging = true;
					}
				}
			}
						
			if (dragging && touch.phase == TouchPhase.Moved)
			{
				Vector3 v3 = new Vector3(touch.position.x, touch.position.y, dist);
				v3 = Camera.main.ScreenToWorldPoint(v3);
				toDrag.position = v3 + offset;				

				touch_DeltaPos = touch.deltaPosition;
			}
			
			if (dragging)
			{
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					dragging = false;
				}
			}
		}
	}

	public void Smash() {

		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 130, 0), "time", 0.2f, 
		                                        "looptype", iTween.LoopType.none, "oncomplete", "EndAni"));

	}

	/// <summary>
	/// Runs as Smash's oncomplete callback, which iTween looks up by this name, and swings the
	/// object back to -130 degrees.
	/// </summary>
	private void EndAni() {
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, -130, 0), "time", 0.2f, 
		                                        "looptype", iTween.LoopType.none));
	}
}
