// The host's part that Unity and the phone play for the game: build the scene, start it, run the frame loop,
// and turn typed commands into taps, keys, touches and physics contacts, printing what changed on the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Visibility of each known object at the last report; Report prints + or - only where the new
    /// value differs.
    /// </summary>
    static readonly Dictionary<GameObject, bool> shown = new Dictionary<GameObject, bool>();
    static readonly Dictionary<MonoBehaviour, string> texts = new Dictionary<MonoBehaviour, string>();
    /// <summary>
    /// Objects in first-seen order, which is the order the report lines come in.
    /// </summary>
    static readonly List<GameObject> known = new List<GameObject>();

    static void Main()
    {
        Start();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            // A failing command prints its exception's type and message, and the loop goes on to
            // the next line.
            try { Command(line); }
            catch (Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }
        }
    }

    // Builds the scene, loads it (Awake) and runs its first frame (Start).
    public static void Start()
    {
        shown.Clear();
        texts.Clear();
        known.Clear();
        Scene.Build();
        // Load has to follow Build so that Awake reaches every object built; the first Frame then
        // gives each enabled script Start before its first Update.
        Host.Load();
        Host.Frame();
        Report();
    }

    public static void Command(string line)
    {
        string[] w = line.Trim().Split(' ');
        // How many leading words are names that must be visible: 'hit Ball Box1' checks Ball and
        // Box1, click and type check one, and any other command checks none.
        int named = w[0] == "hit" ? 3 : w[0] == "click" || w[0] == "type" ? 2 : 1;
        for (int i = 1; i < named && i < w.Length; i++)
            if (Find(w[i]) == null) { Console.WriteLine("no visible " + w[i]); return; }
        KeyCode key = KeyCode.Escape;
        if (w[0] == "click" && w.Length == 2)
        {
            Action<GameObject> tap;
            if (Scene.taps.TryGetValue(w[1], out tap)) tap(Find(w[1]));
            Host.Frame();
        }
        else if (w[0] == "type" && w.Length >= 2)
        {
            // The text is everything after 'type NAME', inner spaces kept: 'type label_Id Ann Lee'
            // takes Substring(5 + 8) = ' Ann Lee', which is trimmed to 'Ann Lee'.
            Find(w[1]).GetComponent<UILabel>().text = line.Trim().Substring(5 + w[1].Length).Trim();
            Host.Frame();
        }
        else if (w[0] == "key" && (w.Length == 2 || w.Length == 3) && Enum.TryParse(w[1], out key))
        {
            // The key is held for the given seconds, one frame by default, then released with one
            // more frame so GetKeyUp sees it: 'key Space 0.1' holds it for 5 frames.
            Host.keys.Add(key);
            Run(w.Length > 2 ? Number(w[2]) : Host.deltaTime);
            Host.keys.Remove(key);
            Host.Frame();
        }
        else if (w[0] == "drag" && w.Length == 5)
        {
            var from = new Vector2(Number(w[1]), Number(w[2]));
            var to = new Vector2(Number(w[3]), Number(w[4]));
            // One frame per phase: on Began Host.Frame raycasts and sends OnMouseDown, Moved
            // carries the whole drag as one deltaPosition, and Ended closes it.
            foreach (var touch in new[] { new Touch { position = from, phase = TouchPhase.Began },
                new Touch { position = to, deltaPosition = to - from, phase = TouchPhase.Moved },
                new Touch { position = to, phase = TouchPhase.Ended } })
            {
                Host.touches = new[] { touch };
                Host.Frame();
            }
            Host.touches = new Touch[0];
        }
        else if (w[0] == "hit" && w.Length == 3)
        {
            Host.Contact(Find(w[1]), Find(w[2]));
            Host.Frame();
        }
        else if (w[0] == "wait" && w.Length == 2)
            Run(Number(w[1]));
        else if (w[0] == "where" && w.Length > 1)
        {
            // Substring(6) skips 'where ', so names with spaces work, as in 'where Main Camera'.
            string name = line.Trim().Substring(6).Trim();
            GameObject g = Find(name);
            Rigidbody body = g == null ? null : g.GetComponent<Rigidbody>();
            Console.WriteLine(g == null ? "no visible " + name : name + " at " + Show(g.transform.position) + " turned " + Show(g.transform.eulerAngles)
                + " sized " + Show(g.transform.localScale) + (body != null ? " moving " + Show(body.velocity) : ""));
            return;
        }
        else
        {
            Console.WriteLine("commands: click NAME, type NAME TEXT, key KEY [SECONDS], drag X1 Y1 X2 Y2, hit A B, wait SECONDS, where NAME");
            return;
        }
        Report();
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static string Show(Vector3 v) { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", v.x, v.y, v.z); }

    static void Run(float seconds)
    {
        // Rounds seconds over 0.02 to a frame count of at least one: 'wait 1' runs 50 frames and
        // 'wait 0' still runs one. It stops early if the game quits.
        for (int i = Math.Max(1, (int)Math.Round(seconds / Host.deltaTime)); i > 0 && !Host.quit; i--) Host.Frame();
    }

    // The newest visible object of that name.
    public static GameObject Find(string name)
    {
        // Searching from the end returns the latest-added match; a hidden match is skipped, so an
        // older visible object of the same name can be returned.
        for (int i = Host.scene.Count - 1; i >= 0; i--)
            if (Host.scene[i].name == name && Visible(Host.scene[i])) return Host.scene[i];
        return null;
    }

    // Active, not scaled to zero, under no UIPanel at alpha 0.
    public static bool Visible(GameObject g)
    {
        if (!g || !g.activeInHierarchy) return false;
        // Walks up every parent: a zero scale or a UIPanel at alpha 0 anywhere above hides the
        // object.
        for (Transform t = g.transform; t != null; t = t.parent)
        {
            UIPanel panel = t.GetComponent<UIPanel>();
            if (t.localScale.x == 0f || t.localScale.y == 0f || t.localScale.z == 0f || panel != null && panel.alpha <= 0f) return false;
        }
        return true;
    }

    // Prints what became visible or hidden (a parent stands for its children), the labels, sprites and textures
    // that are new on visible objects, and the sounds started.
    static void Report()
    {
        foreach (GameObject g in Host.scene)
            if (!shown.ContainsKey(g)) { known.Add(g); shown[g] = false; }
        var now = new Dictionary<GameObject, bool>();
        foreach (GameObject g in known) now[g] = Visible(g);
        foreach (GameObject g in known)
        {
            Transform parent = g.transform.parent;
            // A child is printed only if its parent's visibility stayed the same, so opening
            // panel_Store prints +panel_Store and not one line per child.
            if (now[g] != shown[g] && (parent == null || !now.ContainsKey(parent.gameObject) || now[parent.gameObject] == shown[parent.gameObject]))
                Console.WriteLine((now[g] ? "+" : "-") + g.name);
        }
        foreach (GameObject g in known)
            foreach (MonoBehaviour c in new MonoBehaviour[] { g.GetComponent<UILabel>(), g.GetComponent<UISprite>(), g.GetComponent<UITexture>() })
            {
                // Only visible widgets are compared and stored, so a value that changed while
                // hidden prints when the widget shows.
                if (c == null || !now[g]) continue;
                string text = c is UILabel ? ((UILabel)c).text : c is UISprite ? ((UISprite)c).spriteName : ((UITexture)c).mainTexture.name;
                string old;
                // An empty value prints nothing but is stored, so a label that is cleared and then
                // set back to its old text prints again.
                if ((!texts.TryGetValue(c, out old) || old != text) && text != string.Empty) Console.WriteLine(g.name + ": " + text);
                texts[c] = text;
            }
        foreach (string clip in Host.sounds) Console.WriteLine("sound: " + clip);
        Host.sounds.Clear();
        known.RemoveAll(g => !g);
        shown.Clear();
        foreach (GameObject g in known) shown[g] = now[g];
    }
}
