// Stand-in for the NGUI widgets that src/ uses: labels, sprites, textures, buttons, panels, progress bar, grid,
// scroll view and the scale and alpha tweens. Only the members src/ calls; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
    public string normalSprite;
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
}

public class UIProgressBar : MonoBehaviour
{
    public float value;
}

// Lays its children out in one column, a cell height apart, in order.
public class UIGrid : MonoBehaviour
{
    public float cellHeight = 40f;

    public void Reposition()
    {
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).localPosition = new Vector3(0f, -i * cellHeight, 0f);
    }
}

public class UIScrollView : MonoBehaviour
{
    // Where the view stands within its content, from (0, 0) at the top left to (1, 1).
    public Vector2 dragAmount;

    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        dragAmount = new Vector2(Mathf.Clamp(x, 0f, 1f), Mathf.Clamp(y, 0f, 1f));
    }
}

// Moves a value from 'from' (factor 0) to 'to' (factor 1), or back, over duration seconds.
public abstract class UITweener : MonoBehaviour
{
    public float duration = 0.3f;
    private float factor;
    private int direction;

    public void PlayForward() { direction = 1; }

    public void PlayReverse() { direction = -1; }

    public void ResetToBeginning()
    {
        factor = 0f;
        Sample(0f);
    }

    void Update()
    {
        if (direction == 0) return;
        factor = Mathf.Clamp(factor + direction * Time.deltaTime / duration, 0f, 1f);
        Sample(factor);
        if (factor == 0f || factor == 1f) direction = 0;
    }

    protected abstract void Sample(float f);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.one;

    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

    protected override void Sample(float f) { value = from + (to - from) * f; }
}

public class TweenAlpha : UITweener
{
    public float from;
    public float to = 1f;
    private float alpha;

    // The alpha of the UIPanel on this object, where there is one.
    public float value
    {
        get { UIPanel panel = GetComponent<UIPanel>(); return panel != null ? panel.alpha : alpha; }
        set { UIPanel panel = GetComponent<UIPanel>(); if (panel != null) panel.alpha = value; alpha = value; }
    }

    protected override void Sample(float f) { value = from + (to - from) * f; }
}

public static class NGUITools
{
    // The camera whose culling mask holds the layer.
    public static Camera FindCameraForLayer(int layer)
    {
        foreach (GameObject g in Host.scene)
        {
            Camera cam = g.GetComponent<Camera>();
            if (cam != null && (cam.cullingMask & (1 << layer)) != 0) return cam;
        }
        return null;
    }
}
