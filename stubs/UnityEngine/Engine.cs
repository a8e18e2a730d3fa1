// Stand-in for Unity's player loop, scene loading and messaging; the engine itself is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The engine's part: the frame loop that the player advances, the scene switch, the message
    /// calls and a reset that lets a test boot the game afresh in the same process.
    /// </summary>
    public static class Engine
    {
        /// <summary>The fixed frame step in seconds (Time.deltaTime).</summary>
        public const float FrameTime = 0.02f;

        /// <summary>Builds a scene's objects by name; set by the player. An unknown name throws.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }
        public static IReadOnlyList<GameObject> Roots { get { return roots; } }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Behaviour> live = new List<Behaviour>();
        internal static bool building, cancelDown;
        internal static int frame;
        internal static double now;

        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static LoadSceneMode pendingMode;
        static List<(FieldInfo, object)> statics;

        class Routine { public MonoBehaviour owner; public IEnumerator it; public int readyFrame; public double resumeAt; }

        /// <summary>
        /// Clears every object and puts every static field of the game and its stand-ins back to the
        /// value it had before the first boot (settings such as Application.platform included).
        /// </summary>
        public static void Reset()
        {
            if (statics == null)
            {
                statics = new List<(FieldInfo, object)>();
                foreach (Type t in typeof(Engine).Assembly.GetTypes())
                    if (t != typeof(Engine) && !t.ContainsGenericParameters)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!f.IsLiteral && !f.IsInitOnly) statics.Add((f, f.GetValue(null)));
            }
            else
            {
                foreach ((FieldInfo f, object value) in statics) f.SetValue(null, value);
            }
            foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            roots.Clear(); live.Clear(); routines.Clear(); doomed.Clear(); touching.Clear();
            pendingScene = null; cancelDown = false; QuitRequested = false; frame = 0; now = 0;
            CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        }

        /// <summary>Advances the given number of frames.</summary>
        public static void Step(int frames)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        /// <summary>Advances by simulated time.</summary>
        public static void Run(float seconds) { Step((int)Math.Round(seconds / FrameTime)); }

        /// <summary>The Cancel button (the back key) is down during the next frame.</summary>
        public static void PressCancel() { cancelDown = true; }

        static void Frame()
        {
            frame++;
            now = frame * (double)FrameTime;
            live.RemoveAll(b => b.destroyed);
            foreach (Behaviour b in live.ToArray())
                if (!b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start", null); }
            Send("FixedUpdate");
            Triggers();
            Send("Update");
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (frame >= r.readyFrame && now + 1e-6 >= r.resumeAt && !Advance(r)) routines.Remove(r);
            }
            cancelDown = false;
            foreach (Object o in doomed.ToArray()) DestroyNow(o);
            doomed.Clear();
            if (pendingScene != null) LoadNow();
        }

        static void Send(string message)
        {
            foreach (Behaviour b in live.ToArray())
                if (b.started && b.isActiveAndEnabled) Call(b, message, null);
        }

        /// <summary>Calls a method by name on the component if it has one; a one-parameter method gets the value.</summary>
        internal static void Call(Component c, string name, object value)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null) return;
            object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
            m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                methods[(type, name)] = m;
            }
            return m;
        }

        internal static void Awake(Behaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Call(b, "Awake", null);
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!go.active) return;
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b) Awake(b);
            foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator it)
        {
            Routine r = new Routine { owner = owner, it = it };
            if (Advance(r)) routines.Add(r);
            return new Coroutine();
        }

        /// <summary>Runs to the next yield: null resumes next frame, WaitForSeconds after that much time.</summary>
        static bool Advance(Routine r)
        {
            if (!r.it.MoveNext()) return false;
            r.readyFrame = frame + 1;
            r.resumeAt = r.it.Current is WaitForSeconds w ? now + w.seconds : 0;
            return true;
        }

        /// <summary>OnTriggerEnter/OnTriggerExit to both objects when two active boxes start or stop overlapping.</summary>
        static void Triggers()
        {
            List<BoxCollider> boxes = new List<BoxCollider>();
            foreach (GameObject root in roots.ToArray()) boxes.AddRange(root.GetComponentsInChildren<BoxCollider>());
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i].id < boxes[j].id ? boxes[i] : boxes[j], b = a == boxes[i] ? boxes[j] : boxes[i];
                    if (!a.Overlaps(b)) continue;
                    now.Add((a, b));
                    // Any two overlapping boxes raise OnTriggerEnter here, whereas Unity also
                    // needs a Rigidbody on one of the two objects and isTrigger set on a collider.
                    if (touching.Add((a, b))) { a.gameObject.SendMessage("OnTriggerEnter", b); b.gameObject.SendMessage("OnTriggerEnter", a); }
                }
            foreach ((BoxCollider a, BoxCollider b) in touching.ToArray())
            {
                if (now.Contains((a, b))) continue;
                touching.Remove((a, b));
                if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy && !a.destroyed && !b.destroyed)
                {
                    a.gameObject.SendMessage("OnTriggerExit", b); b.gameObject.SendMessage("OnTriggerExit", a);
                }
            }
        }

        internal static Object Instantiate(Object original, Transform parent)
        {
            GameObject source = (GameObject)original;
            if (source.prefab == null) throw new NotSupportedException("Only prefabs loaded through Resources can be instantiated: " + source.name);
            GameObject go = source.prefab.Build();
            go.name = source.name + "(Clone)";
            Enter(go);
            go.transform.parent = parent;
            AwakeTree(go);
            return go;
        }

        static void Enter(GameObject go)
        {
            go.inScene = true;
            foreach (Component c in go.components)
                if (c is Behaviour b) live.Add(b);
            foreach (Transform child in go.transform.children) Enter(child.gameObject);
        }

        internal static void Destroy(Object obj, bool now)
        {
            if (obj == null) return;
            if (now) DestroyNow(obj);
            else doomed.Add(obj);
        }

        /// <summary>
        /// No OnDisable or OnDestroy message is sent here, unlike Unity. Only GameObjects can be
        /// destroyed: a component passed in fails the cast, where Unity would remove just that
        /// component.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = (GameObject)obj;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            else roots.Remove(go);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        internal static void LoadScene(string name, LoadSceneMode mode)
        {
            pendingScene = name;
            pendingMode = mode;
        }

        static void LoadNow()
        {
            string name = pendingScene;
            pendingScene = null;
            if (pendingMode == LoadSceneMode.Single)
                foreach (GameObject go in roots.ToArray())
                    if (!go.kept) DestroyNow(go);
            SceneBuilder(name);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { Engine.LoadScene(sceneName, mode); }
    }
}
