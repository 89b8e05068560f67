// The host's part of the engine stand-in (not a Unity type): it keeps the live objects, sends the
// scripts' messages in the engine's order, runs frames, coroutines and invokes, loads the scenes
// the host registered, and takes the player's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the whole world in static state: the live objects, the registered scene builders, the
    /// objects queued for destruction, a cache of message methods by type, name and argument count,
    /// and the input sets that Press and Release fill. Frame advances time and sends Start to
    /// scripts that are awake but not started. It runs as many FixedUpdate steps as the accumulated
    /// time allows, then Update, invokes, coroutines, LateUpdate and OnGUI, and ends by destroying
    /// queued objects and finishing a pending async load. While building is above zero, activation
    /// and component changes send no messages, and Build and Copy wake the new roots afterwards.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        static readonly HashSet<Object> toDestroy = new HashSet<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static (string name, AsyncOperation op, int frame)? pendingLoad;
        static int building;
        static float fixedTime;
        internal static readonly HashSet<object> held = new HashSet<object>(), down = new HashSet<object>(), up = new HashSet<object>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static event Action FixedStep, Animate, Cleared, BeforeGUI;

        /// <summary>Unscaled seconds that one frame lasts.</summary>
        public static float FrameTime = 0.02f;
        /// <summary>Every line logged through Debug, in order.</summary>
        public static readonly List<string> Log = new List<string>();
        public static string ActiveScene { get; internal set; } = "";
        public static bool HasQuit { get; internal set; }

        /// <summary>Empties the world: no objects, scenes, input or log; time, audio and the cursor as at launch.</summary>
        public static void Reset()
        {
            foreach (var g in Objects) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
            Objects.Clear(); scenes.Clear(); toDestroy.Clear(); pendingLoad = null;
            held.Clear(); down.Clear(); up.Clear(); axes.Clear(); Log.Clear();
            Time.Reset(); fixedTime = 0; ActiveScene = ""; HasQuit = false; Cursor.visible = true; Cursor.lockState = CursorLockMode.None;
            Cleared?.Invoke();
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Loads a registered scene at once, as the engine does at launch.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name)) { Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings"); return; }
            foreach (var g in Objects.Where(g => g.transform.parent == null && !g.keptOnLoad).ToList()) DestroyNow(g);
            ActiveScene = scenes.Keys.First(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
            Build(scenes[name]);
        }

        /// <summary>Runs build with the scripts' messages held back, then wakes the new objects, as a scene load does.</summary>
        public static void Build(Action build)
        {
            int first = Objects.Count;
            building++;
            try { build(); }
            finally { building--; }
            var added = Objects.Skip(first).ToList();
            foreach (var g in added)
                if (g.activeInHierarchy && (g.transform.parent == null || !added.Contains(g.transform.parent.gameObject))) Wake(g);
        }

        internal static AsyncOperation LoadAsync(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            var op = new AsyncOperation();
            pendingLoad = (name, op, Time.frameCount);
            return op;
        }

        public static void Press(string button) { held.Add(button); down.Add(button); }
        public static void Release(string button) { held.Remove(button); up.Add(button); }
        public static void Press(KeyCode key) { held.Add(key); down.Add(key); }
        public static void Release(KeyCode key) { held.Remove(key); up.Add(key); }
        public static void SetAxis(string axis, float value) => axes[axis] = value;

        /// <summary>The application loses or regains focus: OnApplicationPause reaches the scripts.</summary>
        public static void Pause(bool paused) => SendToAll("OnApplicationPause", paused);

        /// <summary>A click on a UI button: its listeners run when it is active and interactable; one that throws is logged, as in the engine.</summary>
        public static void Click(UI.Button button)
        {
            try { if (button.isActiveAndEnabled && button.interactable) button.onClick.Invoke(); }
            catch (Exception e) { Debug.LogError(e.ToString()); }
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count && !HasQuit; i++) Frame();
        }

        public static void Seconds(float seconds) => Frames((int)Math.Ceiling(seconds / FrameTime - 1e-4));

        public static void Frame()
        {
            Time.Advance(FrameTime);
            StartPending();
            fixedTime += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            while (fixedTime >= Time.fixedDeltaTime && Time.timeScale > 0)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                SendAll("FixedUpdate");
                FixedStep?.Invoke();
            }
            Time.deltaTime = frameDelta;
            SendAll("Update");
            RunInvokes();
            RunCoroutines();
            Animate?.Invoke();
            SendAll("LateUpdate");
            BeforeGUI?.Invoke();
            SendAll("OnGUI");
            EndOfFrame();
        }

        static IEnumerable<MonoBehaviour> Live() =>
            Objects.ToList().Where(g => !g.destroyed).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList());

        static void StartPending()
        {
            foreach (var b in Live().Where(b => b.awoken && !b.started && b.isActiveAndEnabled).ToList())
            {
                if (b.started || !b.isActiveAndEnabled) continue;
                b.started = true;
                Send(b, "Start");
            }
        }

        static void SendAll(string message)
        {
            foreach (var b in Live().Where(b => b.started).ToList())
                if (b.isActiveAndEnabled) Send(b, message);
        }

        internal static void SendToAll(string message, params object[] args)
        {
            foreach (var b in Live().Where(b => b.awoken).ToList())
                if (b.isActiveAndEnabled) Send(b, message, args);
        }

        static void RunInvokes()
        {
            foreach (var b in Live().Where(b => b.invokes.Count > 0).ToList())
            {
                for (int i = 0; i < b.invokes.Count; i++)
                {
                    var inv = b.invokes[i];
                    if (inv.due > Time.time + 1e-4f || b.destroyed) continue;
                    if (inv.rate < 0) b.invokes.RemoveAt(i--);
                    else b.invokes[i] = (inv.method, inv.due + inv.rate, inv.rate);
                    if (FindMethod(b.GetType(), inv.method, 0) == null) Debug.LogError($"Trying to Invoke method: {b.GetType().Name}.{inv.method} couldn't be called.");
                    else Send(b, inv.method);
                }
            }
        }

        static void RunCoroutines()
        {
            foreach (var c in Live().SelectMany(b => b.coroutines).ToList())
            {
                if (c.done || c.startFrame == Time.frameCount) continue;
                bool ready = c.waitingOn switch
                {
                    WaitForSeconds _ => Time.time >= c.resumeAt - 1e-4f,
                    YieldInstruction y => y.Ready,
                    _ => true,
                };
                if (ready) Step(c);
            }
        }

        internal static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e.ToString()); more = false; }
            if (!more) { c.owner.StopCoroutine(c); return; }
            c.waitingOn = c.routine.Current;
            if (c.waitingOn is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
        }

        static void EndOfFrame()
        {
            while (toDestroy.Count > 0)
            {
                var o = toDestroy.First();
                toDestroy.Remove(o);
                if (o is GameObject g) DestroyNow(g);
                else if (o is Component c && !c.destroyed) DestroyComponent(c);
            }
            if (pendingLoad is var (name, op, frame) && frame < Time.frameCount)
            {
                pendingLoad = null;
                LoadScene(name);
                op.isDone = true;
            }
            down.Clear(); up.Clear();
            Time.renderedFrameCount++;
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = m;
        }

        /// <summary>Calls a message on the script if it has it; an exception is logged and the frame goes on.</summary>
        internal static bool Send(MonoBehaviour b, string message, params object[] args)
        {
            var m = FindMethod(b.GetType(), message, args.Length);
            if (m == null) return false;
            try
            {
                // Any message that returns an IEnumerator is started as a coroutine here, Update
                // included, whereas Unity accepts coroutines only for Start and some event
                // messages and reports an error for Update.
                if (m.Invoke(b, args) is IEnumerator routine) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
            return true;
        }

        static void Wake(GameObject g)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (!g.activeInHierarchy) return;
                if (b.destroyed) continue;
                if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
                if (b.enabled && g.activeInHierarchy && !b.destroyed) Send(b, "OnEnable");
            }
            foreach (var child in g.transform.children.ToList())
                if (child.gameObject.activeInHierarchy) Wake(child.gameObject);
        }

        static void Sleep(GameObject g)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.awoken && b.enabled) Send(b, "OnDisable");
                b.StopAllCoroutines();
            }
            foreach (var child in g.transform.children.ToList())
                if (child.gameObject.activeSelf) Sleep(child.gameObject);
        }

        internal static void ActivationChanged(GameObject g, bool nowActive)
        {
            if (building > 0) return;
            if (nowActive) Wake(g); else Sleep(g);
        }

        internal static void ComponentAdded(Component c)
        {
            if (building > 0 || !(c is MonoBehaviour b) || !c.gameObject.activeInHierarchy) return;
            b.awoken = true;
            Send(b, "Awake");
            if (b.enabled && !b.destroyed) Send(b, "OnEnable");
        }

        internal static void EnabledChanged(Behaviour c, bool enabled)
        {
            if (building > 0 || !(c is MonoBehaviour b) || !b.awoken) return;
            if (enabled) Send(b, "OnEnable"); else Send(b, "OnDisable");
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null) toDestroy.Add(obj);
        }

        static void DestroyNow(GameObject g)
        {
            if (g.destroyed) return;
            if (g.activeInHierarchy) Sleep(g);
            foreach (var child in g.transform.children.ToList()) DestroyNow(child.gameObject);
            foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => b.awoken)) Send(b, "OnDestroy");
            g.components.ForEach(c => c.destroyed = true);
            g.destroyed = true;
            Objects.Remove(g);
            g.transform.parent?.children.Remove(g.transform);
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b && b.awoken)
            {
                if (b.isActiveAndEnabled) Send(b, "OnDisable");
                b.StopAllCoroutines();
                Send(b, "OnDestroy");
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        internal static void KeepOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null) g.transform.root().gameObject.keptOnLoad = true;
        }

        static Transform root(this Transform t) => t.parent == null ? t : t.parent.root();

        /// <summary>Copies an object, its components' fields and its children; the copy wakes as a new object.</summary>
        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            building++;
            try
            {
                copy.activeSelfFlag = original.activeSelfFlag;
                copy.transform.parent = parent;
                copy.transform.localPosition = original.transform.localPosition;
                copy.transform.localRotation = original.transform.localRotation;
                copy.transform.localScale = original.transform.localScale;
                foreach (var c in original.components.Where(c => !(c is Transform)))
                {
                    var clone = copy.AddComponent(c.GetType());
                    for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                        if (t != typeof(MonoBehaviour))
                            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                                f.SetValue(clone, f.GetValue(c));
                }
                foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform);
            }
            finally { building--; }
            if (parent == null && copy.activeInHierarchy) Wake(copy);
            return copy;
        }
    }
}
