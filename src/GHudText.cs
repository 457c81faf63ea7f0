using UnityEngine;

public class GHudText : MonoBehaviour {

    public GameObject target;

	// Use this for initialization
	void Start () {
        // The label sits on a UI layer, so the target's world position is converted through the
        // main camera's screen space and then into the UI camera's space.
        Camera cam = NGUITools.FindCameraForLayer(gameObject.layer);
        Vector3 m_point = Camera.main.WorldToScreenPoint(target.transform.position);
        transform.position = cam.ScreenToWorldPoint(new Vector3(m_point.x, m_point.y, 0));
	}
	
	// Update is called once per frame
	void Update () {
        // The text drifts upward at 0.2 units per second for as long as it exists.
        gameObject.transform.Translate(new Vector3(0f, 0.2f, 0f) * Time.deltaTime);
	}
}
