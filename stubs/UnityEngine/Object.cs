// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// only what src/ calls, written from its callers. The frame loop that drives it is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool Alive { get { return !destroyed; } }

        public static implicit operator bool(Object o) { return o != null && o.Alive; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t) { Host.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Value is Component c && !(c is Transform))
                    for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped))
                                f.SetValue(c, mapped);
            }
            if (Host.loaded) copy.Wake();
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        private static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelf = source.activeSelf;
            copy.transform.parentTransform = parent;
            if (parent != null) parent.children.Add(copy.transform);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                // MemberwiseClone copies every field, public or private, and leaves reference-type
                // fields such as lists shared between original and copy; Unity's Instantiate
                // copies only serialized fields and gives the copy its own lists and arrays.
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour mb) mb.awoken = mb.started = false;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, copy.transform, map);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Host.scene.Add(this);
        }

        public bool active { get { return activeSelf; } set { SetActive(value); } }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only Awake runs here, and only on activation; Unity also sends OnEnable when an object
        /// is activated and OnDisable when it is deactivated.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && Host.loaded) Wake();
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.gameObject = this;
            components.Add(c);
            if (Host.loaded && activeInHierarchy && c is MonoBehaviour mb) mb.DoAwake();
            return c;
        }

        /// <summary>
        /// Only the object's own name is compared here, unlike Unity, where a name containing '/'
        /// is followed as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject g in Host.scene)
                if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        /// <summary>
        /// A message that no behaviour has a method for is silently dropped here, unlike Unity,
        /// whose default SendMessageOptions.RequireReceiver logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) mb.Call(methodName, value);
        }

        // Awake for the behaviours of this active hierarchy that have not had it.
        internal void Wake()
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) mb.DoAwake();
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Wake();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

        internal override bool Alive { get { return !destroyed && gameObject; } }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal float wakeAt;
        internal int frame;
        internal WWW www;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal MethodInfo Method(string methodName)
        {
            string key = GetType().FullName + "." + methodName;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (candidate.Name == methodName && candidate.GetParameters().Length <= 1) { m = candidate; break; }
                methods[key] = m;
            }
            return m;
        }

        // Calls a message by name, whatever its access; a one-parameter method gets the value.
        internal object Call(string methodName, object value)
        {
            MethodInfo m = Method(methodName);
            if (m == null) return null;
            try
            {
                return m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal void DoAwake()
        {
            if (awoken) return;
            awoken = true;
            Call("Awake", null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            Coroutine c = StartCoroutine((IEnumerator)Call(methodName, null));
            c.name = methodName;
            return c;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            if (Host.Step(c)) Host.coroutines.Add(c);
            return c;
        }

        public void StopCoroutine(string methodName)
        {
            Host.coroutines.RemoveAll(c => c.owner == this && c.name == methodName);
        }

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>(this, new KeyValuePair<string, float>(methodName, Time.time + time)));
        }
    }
}
