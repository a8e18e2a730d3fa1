// Stand-in for Unity's object model (Object, GameObject, Component, Transform, Behaviour); the engine itself is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        // A destroyed object compares equal to null and converts to false, as in Unity.
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
        public override int GetHashCode() { return id; }

        public static Object Instantiate(Object original) { return Engine.Instantiate(original, null); }
        public static Object Instantiate(Object original, Transform parent) { return Engine.Instantiate(original, parent); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Instantiate(original, parent); }

        /// <summary>Destroys at the end of the frame.</summary>
        public static void Destroy(Object obj) { Engine.Destroy(obj, false); }
        public static void DestroyImmediate(Object obj) { Engine.Destroy(obj, true); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            // This stub marks the root of a child; Unity applies DontDestroyOnLoad only to root
            // objects and warns when it is given a child.
            go.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept, inScene;
        /// <summary>Set on a prefab loaded through Resources: Instantiate builds from it.</summary>
        internal Prefab prefab;
        readonly Transform mTransform;

        public GameObject(string name)
        {
            this.name = name;
            mTransform = new Transform { gameObject = this };
            components.Add(mTransform);
            inScene = !Engine.building;
            if (inScene) Engine.roots.Add(this);
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            active = value;
            if (value && inScene && activeInHierarchy) Engine.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (inScene && c is Behaviour b)
            {
                Engine.live.Add(b);
                if (activeInHierarchy) Engine.Awake(b);
            }
            return c;
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

        internal Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }

        public T GetComponentInChildren<T>() where T : class
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>Self included, active objects only, depth first in child order.</summary>
        public T[] GetComponentsInChildren<T>() where T : class
        {
            List<T> found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found) where T : class
        {
            if (!go.active) return;
            foreach (Component c in go.components)
                if (c is T t) found.Add(t);
            foreach (Transform child in go.transform.children)
                Collect(child.gameObject, found);
        }

        /// <summary>Active objects only: a path from a root ("Character Root/Character") or a name anywhere.</summary>
        public static GameObject Find(string name)
        {
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            foreach (GameObject root in Engine.roots.ToArray())
            {
                if (!root.active) continue;
                if (slash < 0)
                {
                    GameObject hit = FindByName(root, path);
                    if (hit != null) return hit;
                }
                else if (root.name == path.Substring(0, slash))
                {
                    Transform t = root.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            }
            return null;
        }

        static GameObject FindByName(GameObject go, string name)
        {
            if (!go.active) return null;
            if (go.name == name) return go;
            foreach (Transform child in go.transform.children)
            {
                GameObject hit = FindByName(child.gameObject, name);
                if (hit != null) return hit;
            }
            return null;
        }

        /// <summary>Calls the method on every component that has it, private ones included.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // In this stub, a message that no component handles does nothing; Unity by default
            // logs an error for it.
            foreach (Component c in components.ToArray())
                if (!c.destroyed) Engine.Call(c, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform mParent;

        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting the parent keeps the local position.</summary>
        public Transform parent
        {
            get { return mParent; }
            set
            {
                if (mParent != null) mParent.children.Remove(this);
                else Engine.roots.Remove(gameObject);
                // Unity's parent setter keeps the world position instead.
                mParent = value;
                if (value != null) value.children.Add(this);
                else if (gameObject.inScene) Engine.roots.Add(gameObject);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>A child by name or by path ("UI/PartsList/Buttons"), inactive ones included.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        internal Vector3 worldPosition { get { return mParent == null ? localPosition : mParent.worldPosition + localPosition; } }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field in this stub, so changing it calls no OnEnable or OnDisable,
        /// unlike Unity.
        /// </summary>
        public bool enabled = true;
        internal bool awoken, started;

        public bool isActiveAndEnabled { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
    }

    public sealed class Coroutine { }
}
