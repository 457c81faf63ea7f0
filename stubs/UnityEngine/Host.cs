// Stand-in for the Unity engine's player loop, input, cameras and physics: only what src/ calls.
// Host is not Unity API: it is the side a scene file and the engine would play, for the example and tests
// (load a scene, keep prefabs out of it, run frames, feed keys, touches and contacts).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        public const float deltaTime = 0.02f;
        public static readonly List<GameObject> scene = new List<GameObject>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Touch[] touches = new Touch[0];
        public static readonly List<string> sounds = new List<string>();
        public static bool quit;
        internal static bool loaded;
        internal static int frame;
        internal static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>> invokes = new List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>>();
        internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();

        // Drops the current scene and everything it scheduled; the PlayerPrefs file is read again.
        public static void NewScene()
        {
            foreach (GameObject g in scene) g.destroyed = true;
            scene.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            keys.Clear();
            lastKeys.Clear();
            sounds.Clear();
            Resources.assets.Clear();
            touches = new Touch[0];
            loaded = quit = false;
            frame = 0;
            Time.time = 0f;
            PlayerPrefs.Load();
        }

        // Keeps a template out of the scene: no messages, not found, until instantiated.
        public static void Prefab(GameObject template)
        {
            scene.Remove(template);
            foreach (Transform child in template.transform.children) Prefab(child.gameObject);
        }

        // Awake for every object built so far, in creation order; Start comes before the first Update.
        public static void Load()
        {
            loaded = true;
            foreach (GameObject g in scene.ToArray())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour mb) mb.DoAwake();
        }

        public static void Frame()
        {
            frame++;
            Time.time = frame * deltaTime;
            if (touches.Length > 0)
            {
                Input.mousePosition = touches[0].position;
                RaycastHit hit;
                if (touches[0].phase == TouchPhase.Began && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
                    hit.collider.gameObject.SendMessage("OnMouseDown");
            }
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started) { mb.started = true; mb.Call("Start", null); }
            Broadcast("FixedUpdate");
            // Bodies only fall: nothing here stops them at colliders or raises OnCollisionEnter,
            // which the physics engine does in Unity; contacts come only from Host.Contact.
            foreach (GameObject g in scene.ToArray())
            {
                Rigidbody body = g.GetComponent<Rigidbody>();
                if (body == null || body.isKinematic || !g.activeInHierarchy) continue;
                body.velocity += Physics.gravity * deltaTime;
                g.transform.position += body.velocity * deltaTime;
            }
            Broadcast("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!coroutines.Contains(c) || c.frame == frame) continue;
                if (c.www != null) c.www.Wait();
                if (!c.owner) coroutines.Remove(c);
                else if (Time.time >= c.wakeAt - 0.0001f && !Step(c)) coroutines.Remove(c);
            }
            foreach (var call in invokes.ToArray())
            {
                if (call.Value.Value > Time.time + 0.0001f) continue;
                invokes.Remove(call);
                if (call.Key) call.Key.Call(call.Value.Key, null);
            }
            foreach (var d in destroys.ToArray())
            {
                if (d.Value > Time.time + 0.0001f) continue;
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
            lastKeys = new HashSet<KeyCode>(keys);
        }

        // A physics contact: OnCollisionEnter on both objects, each told of the other.
        public static void Contact(GameObject a, GameObject b)
        {
            a.SendMessage("OnCollisionEnter", new Collision(b, a));
            b.SendMessage("OnCollisionEnter", new Collision(a, b));
        }

        internal static bool Step(Coroutine c)
        {
            if (!c.routine.MoveNext()) return false;
            object current = c.routine.Current;
            c.frame = frame;
            c.wakeAt = current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
            c.www = current as WWW;
            return true;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in scene.ToArray())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is MonoBehaviour mb && mb.enabled) list.Add(mb);
            return list;
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb && mb.started && mb.enabled && mb.gameObject.activeInHierarchy) mb.Call(message, null);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var g = (GameObject)obj;
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            Forget(g);
        }

        private static void Forget(GameObject g)
        {
            g.destroyed = true;
            scene.Remove(g);
            foreach (Transform child in g.transform.children) Forget(child.gameObject);
        }
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// Fixed at 0.02 seconds every frame, unlike Unity, where it is the measured time of the
        /// last frame.
        /// </summary>
        public static float deltaTime { get { return Host.deltaTime; } }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720 screen, unlike Unity, which reports the real window or display size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public enum KeyCode { Escape, Space, F1, F2, LeftArrow, RightArrow, UpArrow, DownArrow }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static Touch[] touches { get { return Host.touches; } }
        public static int touchCount { get { return Host.touches.Length; } }
        public static Touch GetTouch(int index) { return Host.touches[index]; }
        public static bool GetKey(KeyCode key) { return Host.keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key) && !Host.lastKeys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !Host.keys.Contains(key) && Host.lastKeys.Contains(key); }

        public static float GetAxis(string axisName)
        {
            // Jumps straight to -1, 0 or 1 from the arrow keys with no smoothing, and any name
            // other than Horizontal reads the vertical arrows; Unity smooths input as set in the
            // Input Manager and throws for an axis not set up there.
            KeyCode minus = axisName == "Horizontal" ? KeyCode.LeftArrow : KeyCode.DownArrow;
            KeyCode plus = axisName == "Horizontal" ? KeyCode.RightArrow : KeyCode.UpArrow;
            return (GetKey(plus) ? 1f : 0f) - (GetKey(minus) ? 1f : 0f);
        }
    }

    // A pinhole camera with a 60 degree vertical field of view, looking along its forward axis.
    public class Camera : Behaviour
    {
        public int cullingMask = -1;
        private static readonly float focal = Screen.height / 2f / (float)System.Math.Tan(System.Math.PI / 6.0);

        public static Camera main
        {
            get
            {
                foreach (GameObject g in Host.scene)
                {
                    Camera cam = g.GetComponent<Camera>();
                    if (cam != null && cam.enabled && g.tag == "MainCamera" && g.activeInHierarchy) return cam;
                }
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(Screen.width / 2f + v.x * focal / v.z, Screen.height / 2f + v.y * focal / v.z, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var v = new Vector3((position.x - Screen.width / 2f) * position.z / focal, (position.y - Screen.height / 2f) * position.z / focal, position.z);
            return transform.position + transform.rotation * v;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var v = new Vector3((position.x - Screen.width / 2f) / focal, (position.y - Screen.height / 2f) / focal, 1f);
            return new Ray(transform.position, transform.rotation * v);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;

        /// <summary>
        /// Changes the velocity at once by force times 0.02, ignoring mass; Unity applies the force
        /// during the next physics step and divides it by the body's mass.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }

        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;

        internal Collision(GameObject other, GameObject self)
        {
            gameObject = other;
            Vector3 a = other.transform.position, b = self.transform.position;
            // One contact halfway between the two positions, its normal pointing from the other
            // object to this one; Unity reports the points where the colliders actually touch.
            contacts = new[] { new ContactPoint { point = (a + b) / 2f, normal = (b - a).normalized } };
        }
    }

    public static class Physics
    {
        internal static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        // The nearest enabled collider whose box (position, scale) the ray meets.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            // Treats every collider as a box at the object's position, sized by its lossyScale,
            // ignoring rotation and the collider's own size, with no distance or layer limit;
            // Unity tests the collider's real shape.
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (GameObject g in Host.scene)
            {
                Collider c = g.GetComponent<Collider>();
                if (c == null || !c.enabled || !g.activeInHierarchy) continue;
                Vector3 centre = g.transform.position, size = g.transform.lossyScale;
                float near = 0f, far = float.MaxValue;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    float o = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
                    float d = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
                    float m = axis == 0 ? centre.x : axis == 1 ? centre.y : centre.z;
                    float h = System.Math.Abs(axis == 0 ? size.x : axis == 1 ? size.y : size.z) / 2f;
                    if (System.Math.Abs(d) < 1e-6f) { if (o < m - h || o > m + h) near = far + 1f; continue; }
                    float t1 = (m - h - o) / d, t2 = (m + h - o) / d;
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if (near <= far && near < best)
                {
                    best = near;
                    hitInfo.collider = c;
                    hitInfo.point = ray.origin + ray.direction * near;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
