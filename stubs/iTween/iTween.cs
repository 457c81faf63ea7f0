// Stand-in for iTween: ValueTo, MoveTo and RotateTo with the keys and ease names its callers spell
// (case aside), run by a component on the target that is removed at the end.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType { none }

    private Hashtable args;
    private string kind;
    private float time, elapsed;
    private Vector3 start, end;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }

    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }

    /// <summary>
    /// Keys other than the ones read below, such as delay, looptype or speed, are ignored here,
    /// while iTween honors them.
    /// </summary>
    private static void Launch(GameObject target, string kind, Hashtable args)
    {
        var keys = new Hashtable();
        foreach (DictionaryEntry e in args) keys[((string)e.Key).ToLowerInvariant()] = e.Value;
        iTween tween = target.AddComponent<iTween>();
        tween.args = keys;
        tween.kind = kind;
        tween.time = Number(keys, "time", 1f);
        Transform t = target.transform;
        if (kind == "value")
        {
            tween.start = new Vector3(Number(keys, "from", 0f), 0f, 0f);
            tween.end = new Vector3(Number(keys, "to", 0f), 0f, 0f);
        }
        else if (kind == "move")
        {
            tween.start = t.position;
            tween.end = new Vector3(Number(keys, "x", t.position.x), Number(keys, "y", t.position.y), Number(keys, "z", t.position.z));
        }
        else
        {
            tween.start = t.eulerAngles;
            tween.end = (Vector3)keys["rotation"];
        }
    }

    private static float Number(Hashtable keys, string key, float otherwise)
    {
        return keys.ContainsKey(key) ? Convert.ToSingle(keys[key]) : otherwise;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float p = time > 0f ? Mathf.Clamp(elapsed / time, 0f, 1f) : 1f;
        // Only easeInCubic is eased here; any other ease name, or none, gives linear motion,
        // whereas iTween's default ease is easeOutExpo.
        if ("easeincubic".Equals(args["easetype"] as string, StringComparison.OrdinalIgnoreCase)) p = p * p * p;
        Vector3 v = start + (end - start) * p;
        if (kind == "value" && args["onupdate"] != null)
            ((args["onupdatetarget"] as GameObject) ?? gameObject).SendMessage((string)args["onupdate"], v.x);
        else if (kind == "move")
            transform.position = v;
        else if (kind == "rotate")
            transform.eulerAngles = v;
        if (elapsed < time) return;
        Destroy(this);
        if (args["oncomplete"] != null)
            ((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage((string)args["oncomplete"]);
    }
}
