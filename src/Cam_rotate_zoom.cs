/*
 * Drives an orbit camera around a target transform using touch gestures and scripted tweens. Each
 * frame, Update takes the yaw (x), pitch (y), distance and pan offsets and turns them into the
 * camera's position and rotation. A two-finger pinch changes distance, and a one-finger drag
 * changes yaw and pitch; both respond only while m_RotatePossible is set. The Cam_itween_event
 * overloads start iTween value tweens that write those same fields through the tweenOnUpdate_
 * callbacks. They also move the target itself, and the camera follows because Update adds
 * target.position every frame.
 */
using UnityEngine;

public class Cam_rotate_zoom : MonoBehaviour
{
    /// <summary>
    /// Pivot of the orbit; Update reads its position every frame, so it must be assigned before the
    /// first frame runs.
    /// </summary>
    public Transform target;

    private Vector3 mousePos;

    private float mousePos_dis = 0.0f;

    /// <summary>
    /// Orbit radius along the camera's local back axis; tweens write it unclamped, and only the
    /// pinch branch clamps it.
    /// </summary>
    public float distance = 0.0f;

    /// <summary>
    /// Multiplied by 0.05 in Update, so one pixel of horizontal drag turns yaw by 2.25 degrees, and
    /// one pixel of vertical drag turns pitch by 1.25 degrees.
    /// </summary>
    private float xSpeed = 45.0f;

    private float ySpeed = 25.0f;

    /// <summary>
    /// Pitch range in degrees, applied to y every frame whatever wrote it.
    /// </summary>
    private int yMinLimit = 0;

    private int yMaxLimit = 85;

    /// <summary>
    /// Both default to 0, so until they are set a pinch clamps distance to 0.
    /// </summary>
    public float minDistance = 0.0f;

    public float maxDistance = 0.0f;

    public int xMinLimit = -360;

    public int xMaxLimit = 360;

    /// <summary>
    /// Yaw (x) and pitch (y) in degrees, passed to Quaternion.Euler as (y, x, 0).
    /// </summary>
    public float x = 0.0f;

    public float y = 0.0f;

    /// <summary>
    /// Gates both touch gestures; tweens still move the camera when it is false.
    /// </summary>
    public bool m_RotatePossible;
    /// <summary>
    /// Offsets in the camera's own right/up axes, so panning shifts the view sideways without
    /// turning it.
    /// </summary>
    public float panPosX;
    public float panPosY;

    public float panSpeed;

    void Start()
    {
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
        // Pitch starts at 0 whatever tilt the transform had; only its yaw is kept.
        y = 0;
    }

    void Update()
    {
        // Pinch: the change in finger spread since last frame is subtracted, so spreading the
        // fingers shortens distance and moves the camera in.
        if (Input.touchCount == 2 && m_RotatePossible == true)
        {
			Touch touchZero = Input.touches[0];
			Touch touchOne = Input.touches[1];

			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchOnePrevPos - touchZeroPrevPos).magnitude;
			float touchDeltaMag = (touchOne.position - touchZero.position).magnitude;

			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = touchDeltaMag - prevTouchDeltaMag;

			// Example: fingers going from 200 to 220 pixels apart give a diff of 20, so distance
			// drops by 2.
			distance -= deltaMagnitudeDiff * 0.1f;
            distance = Mathf.Clamp(distance, minDistance, maxDistance);
        }

        //rotate
        if (Input.touchCount == 1 && m_RotatePossible == true)
        {
            // Only Moved touches rotate, so a stationary finger leaves the angles alone.
            if(Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                // Example: a 10-pixel drag right adds 22.5 degrees of yaw; a 10-pixel drag up
                // subtracts 12.5 degrees of pitch, which the clamp below stops at 0.
                x += Input.GetTouch(0).deltaPosition.x * xSpeed * 0.05f;
                y -= Input.GetTouch(0).deltaPosition.y * ySpeed * 0.05f;
            }            
        }

        // Runs every frame, so tweened values are limited too; a pitch tween to 90 holds at 85.
        y = ClampAngle(y, yMinLimit, yMaxLimit);
        x = ClampAngleX(x, xMinLimit, xMaxLimit);

        Quaternion rotation = Quaternion.Euler(y, x, 0);
        // The local offset (pan, -distance) is rotated and added to the pivot. Example: yaw 0,
        // pitch 0, distance 10 and no pan put the camera 10 units behind the target on -z, facing
        // +z toward it.
        Vector3 position = rotation * new Vector3(panPosX, panPosY, -distance) + target.position;

        this.transform.position = position;
        this.transform.rotation = rotation;
    }

    /// <summary>
    /// Wraps by 360 at most once before clamping. Example: 400 becomes 40, which stays inside
    /// 0..85; -400 becomes -40, which clamps to 0.
    /// </summary>
    private static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
        {
            angle += 360F;
        }

        if (angle > 360F)
        {
            angle -= 360F;
        }

        return Mathf.Clamp(angle, min, max);
    }

    /// <summary>
    /// Same steps as ClampAngle, used with the x limits; 370 becomes 10, while 725 only reaches 365
    /// and clamps to 360.
    /// </summary>
    private static float ClampAngleX(float angle, float min, float max)
    {
        if (angle < -360F)
        {
            angle += 360F;
        }

        if (angle > 360F)
        {
            angle -= 360F;
        }

        return Mathf.Clamp(angle, min, max);
    }

    /// <summary>
    /// Starts three 1.5-second easeinCubic tweens from the current distance, yaw and pitch to the
    /// new values, and moves the target to the given world point over the same time; pan is left as
    /// it is.
    /// </summary>
    public void Cam_itween_event(float new_dis, float new_x, float new_y, float Cam_pos_x, float Cam_pos_y, float Cam_pos_z)
    {
        iTween.ValueTo(this.gameObject, iTween.Hash("from", distance, "to", new_dis, "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdate_distance", "time", 1.5f, "easetype", "easeinCubic", "oncompletetarget", this.gameObject));
        iTween.ValueTo(this.gameObject, iTween.Hash("from", x, "to", new_x, "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdate_x", "time", 1.5f, "easetype", "easeinCubic", "oncompletetarget", this.gameObject));
        iTween.ValueTo(this.gameObject, iTween.Hash("from", y, "to", new_y, "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdate_y", "time", 1.5f, "easetype", "easeinCubic", "oncompletetarget", this.gameObject));

        // Moves the pivot, not the camera; the camera follows through target.position in Update.
        iTween.MoveTo(target.gameObject, iTween.Hash("x", Cam_pos_x, "y", Cam_pos_y, "z", Cam_pos_z, "time", 1.5, "easeType", "easeinCubic", "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Same as the first overload, and also tweens both pan offsets to panX and panY.
    /// </summary>
    public void Cam_itween_event(float new_dis, float new_x, float new_y, float Cam_pos_x, float Cam_pos_y, float Cam_pos_z, float panX, float panY)
    {
        iTween.ValueTo(this.gameObject, iTween.Hash("from", distance, "to", new_dis, "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdate_distance", "time", 1.5f, "easetype", "easeinCubic", "oncompletetarget", this.gameObject));
        iTween.ValueTo(this.gameObject, iTween.Hash("from", x, "to", new_x, "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdate_x", "time", 1.5f, "easetype", "easeinCubic", "oncompletetarget", this.gameObject));
        iTween.ValueTo(this.gameObject, iTween.Hash("from", y, "to", new_y, "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdate_y", "time", 1.5f, "easetype", "easeinCubic", "oncompletetarget", this.gameObject));
        iTween.ValueTo(this.gameObject, iTween.Hash("from", panPosX, "to", panX, "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdate_PanX", "time", 1.5f, "easetype", "easeinCubic", "oncompletetarget", this.gameObject));
        iTween.ValueTo(this.gameObject, iTween.Hash("from", panPosY, "to", panY, "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdate_PanY", "time", 1.5f, "easetype", "easeinCubic", "oncompletetarget", this.gameObject));

        iTween.MoveTo(target.gameObject, iTween.Hash("x", Cam_pos_x, "y", Cam_pos_y, "z", Cam_pos_z, "time", 1.5, "easeType", "easeinCubic", "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Same as the pan overload, with a caller-given duration in seconds in place of 1.5.
    /// </summary>
    public void Cam_itween_event(float new_dis, float new_x, float new_y, float Cam_pos_x, float Cam_pos_y, float Cam_pos_z, float panX, float panY, float time)
    {
        iTween.ValueTo(this.gameObject, iTween.Hash("from", distance, "to", new_dis, "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdate_distance", "time", time, "easetype", "easeinCubic", "oncompletetarget", this.gameObject));
        iTween.ValueTo(this.gameObject, iTween.Hash("from", x, "to", new_x, "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdate_x", "time", time, "easetype", "easeinCubic", "oncompletetarget", this.gameObject));
        iTween.ValueTo(this.gameObject, iTween.Hash("from", y, "to", new_y, "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdate_y", "time", time, "easetype", "easeinCubic", "oncompletetarget", this.gameObject));
        iTween.ValueTo(this.gameObject, iTween.Hash("from", panPosX, "to", panX, "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdate_PanX", "time", time, "easetype", "easeinCubic", "oncompletetarget", this.gameObject));
        iTween.ValueTo(this.gameObject, iTween.Hash("from", panPosY, "to", panY, "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdate_PanY", "time", time, "easetype", "easeinCubic", "oncompletetarget", this.gameObject));

        iTween.MoveTo(target.gameObject, iTween.Hash("x", Cam_pos_x, "y", Cam_pos_y, "z", Cam_pos_z, "time", time, "easeType", "easeinCubic", "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Called by iTween through the onupdate method names, once per tween step, with the
    /// interpolated value; renaming one breaks its tween.
    /// </summary>
    public void tweenOnUpdate_distance(float newValue)
    {
        distance = newValue;
    }

    public void tweenOnUpdate_x(float newValue)
    {
        x = newValue;
    }

    public void tweenOnUpdate_y(float newValue)
    {
        y = newValue;
    }

    public void tweenOnUpdate_PanX(float newValue)
    {
        panPosX = newValue;
    }
    public void tweenOnUpdate_PanY(float newValue)
    {
        panPosY = newValue;
    }
}
