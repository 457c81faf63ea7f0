/*
 * Positions a camera on an orbit around a target transform without reading any input. Yaw (x),
 * pitch (y), distance and pan are changed only by writes to the public fields or by the
 * Cam_itween_event overloads. Those overloads start iTween value tweens whose tweenOnUpdate_
 * callbacks write the fields, and they move the target at the same time. Update clamps the angles
 * and rebuilds position and rotation from them every frame.
 */
using UnityEngine;

public class GCamera : MonoBehaviour
{
    /// <summary>
    /// Orbit pivot read every frame by Update; it must be assigned before the first frame runs.
    /// </summary>
    public Transform target;

    private Vector3 mousePos;

    private float mousePos_dis = 0.0f;

    /// <summary>
    /// Nothing here clamps distance, so minDistance and maxDistance have no effect on it.
    /// </summary>
    public float distance = 0.0f;

    private float xSpeed = 45.0f;

    private float ySpeed = 25.0f;

    private int yMinLimit = 0;

    private int yMaxLimit = 85;

    public float minDistance = 0.0f;

    public float maxDistance = 0.0f;

    public int xMinLimit = -360;

    public int xMaxLimit = 360;

    /// <summary>
    /// Yaw and pitch in degrees; pitch is limited to 0..85 and yaw to the public x limits each
    /// frame.
    /// </summary>
    public float x = 0.0f;

    public float y = 0.0f;

    public bool m_RotatePossible;
    /// <summary>
    /// Offsets along the camera's right and up axes, added before the rotation is applied.
    /// </summary>
    public float panPosX;
    public float panPosY;

    public float panSpeed;

    void Start()
    {
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
        // Pitch starts at 0; only the transform's yaw carries over.
        y = 0;
    }

    /// <summary>
    /// Recomputes the pose every frame from the current field values, so the camera keeps up with
    /// tweens and target moves without extra calls.
    /// </summary>
    void Update()
    {
        y = ClampAngle(y, yMinLimit, yMaxLimit);
        x = ClampAngleX(x, xMinLimit, xMaxLimit);
        
        Quaternion rotation = Quaternion.Euler(y, x, 0);
        // Example: yaw 90, pitch 0, distance 10 and no pan rotate (0, 0, -10) to (-10, 0, 0),
        // placing the camera 10 units along -x from the target, facing +x.
        Vector3 position = rotation * new Vector3(panPosX, panPosY, -distance) + target.position;

        this.transform.position = position;
        this.transform.rotation = rotation;
    }

    /// <summary>
    /// Wraps by 360 at most once and then clamps; 420 becomes 60, while -800 only reaches -440 and
    /// clamps to the minimum.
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
    /// Same steps as ClampAngle, applied with xMinLimit and xMaxLimit, which default to ±360.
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
    /// Tweens distance, yaw and pitch over 1.5 seconds with easeinCubic and moves the target to the
    /// given world point over the same time; pan is left unchanged.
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
    /// Adds pan tweens to panX and panY, with the same 1.5-second timing.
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
    /// Same as the pan overload, but every tween uses the caller's duration in seconds.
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
    /// iTween calls these by the names given in onupdate with each interpolated value; the names
    /// must match exactly.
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
