/*
 * Moves this object to follow the first touch, at a fixed depth of 6.
 */
using UnityEngine;

public class GRacketPosition : MonoBehaviour {

    public GameObject _dragon;
    private Vector3 initMousePos;
    private Vector3 pos;

    void OnMouseDown()
    {
        initMousePos = Input.mousePosition;
        // For ScreenToWorldPoint, z is the distance from the camera.
        initMousePos.z = 6f;
        initMousePos = Camera.main.ScreenToWorldPoint(initMousePos);
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.touchCount == 0)
        {
            return;
        }

        Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
        // Takes a point 2.7 units along the touch ray, then forces z to 6.
        pos = ray.origin + ray.direction * 2.7f;
        
        pos.z = 6f;
        gameObject.transform.position = pos;
	}
}
