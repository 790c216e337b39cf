// Stand-in for the engine's player loop (engine replacement; Unity is not available here): the scene's
// objects, script messages by reflection, coroutines, Invoke, scene loads and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // Something a coroutine can wait on (AsyncOperation, WWW): resumes once isDone.
    internal interface IDone { bool isDone { get; } }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// A coroutine that yields this resumes in the next frame's ResumeCoroutines, before
    /// LateUpdate. Unity resumes it at the end of the same frame, after rendering.
    /// </summary>
    public sealed class WaitForEndOfFrame { }

    public class AsyncOperation : IDone
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress jumps straight from 0 to 1 here, while Unity reports values in between as a
        /// load proceeds.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
    }

    internal static class World
    {
        /// <summary>
        /// Every frame advances exactly 0.02 s, the same as the fixed step. At timeScale 1 that
        /// gives one FixedUpdate per frame, and at 0.5 one every second frame. Unity's frame time
        /// instead varies with the machine.
        /// </summary>
        internal const double Frame = 0.02, FixedStep = 0.02;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<GameObject> heldList = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Pending> invokes = new List<Pending>();
        internal static int hold, prefabDepth, frame;
        internal static double time, fixedTime, realTime;
        internal static float timeScale = 1f, deltaTime;

        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        internal static readonly List<string> sceneNames = new List<string>();
        internal static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        internal static string loadedLevelName = "", pendingLoad;
        static AsyncOperation pendingOp;

        sealed class Pending { public MonoBehaviour mb; public string name; public double at; public float rate; }

        // ---- objects and their scripts' lifetime ----

        internal static void Created(GameObject go)
        {
            if (!go.inScene) return;
            objects.Add(go);
            if (hold > 0) { go.held = true; heldList.Add(go); }
        }

        // Ends a builder or Instantiate: the objects it made wake up together.
        internal static void Release()
        {
            if (--hold > 0) return;
            GameObject[] list = heldList.ToArray();
            heldList.Clear();
            foreach (GameObject go in list) go.held = false;
            foreach (GameObject go in list)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb) Sync(mb);
        }

        static bool Live(GameObject go) => go.inScene && !go.held && !go.destroyed && go.activeInHierarchy;

        // Brings a script in line with its object: Awake once, then OnEnable/OnDisable.
        internal static void Sync(MonoBehaviour mb)
        {
            GameObject go = mb.go;
            if (!mb.awoken && !mb.destroyed && Live(go))
            {
                mb.awoken = true;
                pendingStart.Add(mb);
                Call(mb, "Awake");
            }
            bool on = mb.awoken && !mb.destroyed && mb.enabled && Live(go);
            if (on && !mb.live) { mb.live = true; Call(mb, "OnEnable"); }
            else if (!on && mb.live) { mb.live = false; Call(mb, "OnDisable"); }
            if (mb.destroyed || go.destroyed || !go.activeInHierarchy)
                foreach (Coroutine c in routines)
                    if (ReferenceEquals(c.owner, mb)) c.done = true;
        }

        internal static void SyncTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb) Sync(mb);
            foreach (Transform t in go.transform.children.ToArray()) SyncTree(t.gameObject);
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    // Scripts get OnDisable through Sync but are never sent OnDestroy, unlike
                    // Unity, which calls OnDestroy on every awoken script that is destroyed.
                    if (c is MonoBehaviour mb) Sync(mb);
                    c.destroyed = true;
                }
                go.transform.SetParentRaw(null);
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
                c.destroyed = true;
                if (c is MonoBehaviour mb) Sync(mb);
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }

        // ---- messages ----

        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        // Methods of that name with at most one parameter, public or not, on the class and its bases.
        static MethodInfo[] Methods(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo[] found)) return found;
            var list = new List<MethodInfo>();
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(all))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1
                        && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
                        list.Add(m);
            return methodCache[(type, name)] = list.ToArray();
        }

        // The one-parameter overload gets the argument; otherwise the parameterless one is called.
        static bool Pick(MonoBehaviour mb, string name, object arg, bool hasArg, out MethodInfo method, out object[] args)
        {
            MethodInfo none = null, one = null;
            foreach (MethodInfo m in Methods(mb.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) none = none ?? m;
                else if (one == null && (!hasArg || Fits(ps[0].ParameterType, arg))) one = m;
            }
            method = hasArg && one != null ? one : none ?? one;
            args = null;
            if (method == null) return false;
            if (method.GetParameters().Length == 0) args = new object[0];
            else
            {
                Type pt = method.GetParameters()[0].ParameterType;
                if (!hasArg) args = new[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
                else args = new[] { arg == null || pt.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, pt) };
            }
            return true;
        }

        static bool Fits(Type t, object arg) =>
            arg == null ? !t.IsValueType : t.IsInstanceOfType(arg) || (t.IsPrimitive && arg is IConvertible);

        static object Run(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); return null; }
        }

        // Calls a message on one script (a returned IEnumerator runs as a coroutine); false if it has none.
        internal static bool Call(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
        {
            if (!Pick(mb, name, arg, hasArg, out MethodInfo m, out object[] args)) return false;
            if (Run(mb, m, args) is IEnumerator e) StartCoroutine(mb, e);
            return true;
        }

        internal static void SendMessage(GameObject go, string name, object arg, bool hasArg)
        {
            bool any = false;
            if (Live(go) || go.held)
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed) any |= Call(mb, name, arg, hasArg);
            if (!any) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // An engine message to the scripts of one object (no receiver needed).
        internal static void Notify(GameObject go, string name, object arg, bool hasArg, bool needEnabled)
        {
            if (!Live(go)) return;
            List<Component> cs = go.components;
            for (int i = 0, n = cs.Count; i < n && i < cs.Count; i++)
                if (cs[i] is MonoBehaviour mb && mb.awoken && !mb.destroyed && (!needEnabled || mb.live)
                    && Methods(mb.GetType(), name).Length > 0)
                    Call(mb, name, arg, hasArg);
        }

        // A per-frame message to every started, enabled script of an active object.
        static void Broadcast(string name)
        {
            for (int i = 0, n = objects.Count; i < n && i < objects.Count; i++)
            {
                List<Component> cs = objects[i].components;
                for (int j = 0, m = cs.Count; j < m && j < cs.Count; j++)
                    if (cs[j] is MonoBehaviour mb && mb.live && mb.started && Methods(mb.GetType(), name).Length > 0)
                        Call(mb, name);
            }
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                bool ran = false;
                foreach (MonoBehaviour mb in pendingStart.ToArray())
                {
                    if (mb.started || !mb.live) continue;
                    mb.started = true;
                    ran = true;
                    Call(mb, "Start");
                }
                pendingStart.RemoveAll(mb => mb.started || mb.destroyed);
                if (!ran) break;
            }
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            var c = new Coroutine { owner = mb };
            if (routine == null) { c.done = true; return c; }
            if (!mb.go.activeInHierarchy || mb.go.destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                c.done = true;
                return c;
            }
            c.stack.Push(routine);
            routines.Add(c);
            Advance(c);
            return c;
        }

        internal static Coroutine StartByName(MonoBehaviour mb, string name, object arg, bool hasArg)
        {
            if (Pick(mb, name, arg, hasArg, out MethodInfo m, out object[] args))
                return StartCoroutine(mb, Run(mb, m, args) as IEnumerator);
            Debug.LogError("Coroutine '" + name + "' couldn't be started!");
            return new Coroutine { done = true };
        }

        // Runs the coroutine up to its next wait; a nested IEnumerator runs to its end first.
        static void Advance(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogError(e.ToString()); break; }
                if (!more) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
                c.wait = y;
                c.frame = frame + 1;
                if (y is WaitForSeconds w) c.until = time + w.seconds;
                return;
            }
            c.done = true;
        }

        static void ResumeCoroutines()
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done) continue;
                GameObject go = c.owner.go;
                if (c.owner.destroyed || go.destroyed || !go.activeInHierarchy) { c.done = true; continue; }
                if (frame < c.frame) continue;
                if (c.wait is WaitForSeconds && time < c.until - 1e-6) continue;
                if (c.wait is IDone d && !d.isDone) continue;
                if (c.wait is Coroutine other && !other.done) continue;
                Advance(c);
            }
            routines.RemoveAll(c => c.done);
        }

        internal static void AddInvoke(MonoBehaviour mb, string name, float delay, float rate) =>
            invokes.Add(new Pending { mb = mb, name = name, at = time + delay, rate = rate });

        internal static void CancelInvoke(MonoBehaviour mb, string name) =>
            invokes.RemoveAll(p => ReferenceEquals(p.mb, mb) && (name == null || p.name == name));

        // Scaled time; a repeating one faster than the frame fires as often as its rate says.
        static void RunInvokes()
        {
            foreach (Pending p in invokes.ToArray())
                for (int n = 0; n < 100 && invokes.Contains(p) && time >= p.at - 1e-6; n++)
                {
                    if (p.mb.destroyed) { invokes.Remove(p); break; }
                    if (p.rate > 0f) p.at += p.rate;
                    else invokes.Remove(p);
                    if (!Call(p.mb, p.name))
                        Debug.LogError("Trying to Invoke method: " + p.mb.GetType().Name + "." + p.name + " couldn't be called.");
                }
        }

        // ---- scenes and prefabs ----

        internal static void RequestLoad(string name, AsyncOperation op)
        {
            if (name == null || !scenes.ContainsKey(name)) { NoScene(name); return; }
            pendingLoad = name;
            pendingOp = op;
        }

        static void NoScene(string name) =>
            Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");

        // Destroys the scene (keeping DontDestroyOnLoad objects), builds the new one, tells the survivors.
        internal static void Load(string name)
        {
            if (!scenes.TryGetValue(name, out Action build)) { NoScene(name); return; }
            int index = sceneNames.FindIndex(s => string.Equals(s, name, StringComparison.OrdinalIgnoreCase));
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent is null && !go.keep) DestroyNow(go);
            GameObject[] survivors = objects.ToArray();
            loadedLevelName = sceneNames[index];
            hold++;
            try { build(); }
            finally { Release(); }
            foreach (GameObject go in survivors) Notify(go, "OnLevelWasLoaded", index, true, false);
        }

        internal static GameObject Prefab(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject go) && !go.destroyed) return go;
            if (!prefabBuilders.TryGetValue(path, out Func<GameObject> build)) return null;
            prefabDepth++;
            try { go = build(); }
            finally { prefabDepth--; }
            return prefabs[path] = go;
        }

        // ---- the frame ----

        internal static void Step()
        {
            frame++;
            double dt = Frame * timeScale;
            time += dt;
            realTime += Frame;
            deltaTime = (float)dt;
            WWW.Pace(realTime);
            RunStarts();
            while (fixedTime + FixedStep <= time + 1e-9)
            {
                fixedTime += FixedStep;
                deltaTime = (float)FixedStep;
                Broadcast("FixedUpdate");
                Physics.Step();
            }
            deltaTime = (float)dt;
            Broadcast("Update");
            RunInvokes();
            ResumeCoroutines();
            Broadcast("LateUpdate");
            // OnGUI is called once per frame here, while Unity calls it at least twice per frame,
            // once for each GUI event such as layout and repaint.
            Broadcast("OnGUI");
            foreach (GameObject go in objects.ToArray())
                if (go.GetComponent(typeof(Camera)) is Camera cam && cam.enabled && Live(go))
                {
                    Notify(go, "OnPreRender", null, false, true);
                    Notify(go, "OnPostRender", null, false, true);
                }
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            if (pendingLoad != null)
            {
                string name = pendingLoad;
                AsyncOperation op = pendingOp;
                pendingLoad = null;
                pendingOp = null;
                Load(name);
                if (op != null) op.isDone = true;
            }
            Input.EndFrame();
        }

        internal static void Reset()
        {
            // Scene objects go as on quitting (scripts get OnDisable); prefab templates just end.
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            foreach (GameObject go in prefabs.Values) Kill(go);
            objects.Clear();
            destroyQueue.Clear();
            heldList.Clear();
            pendingStart.Clear();
            routines.Clear();
            invokes.Clear();
            scenes.Clear();
            sceneNames.Clear();
            prefabBuilders.Clear();
            prefabs.Clear();
            hold = prefabDepth = frame = 0;
            time = fixedTime = realTime = 0;
            timeScale = 1f;
            deltaTime = 0f;
            loadedLevelName = "";
            pendingLoad = null;
            pendingOp = null;
            WWW.inFlight.Clear();
            Physics.Reset();
            Input.Reset();
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform t in go.transform.children) Kill(t.gameObject);
        }
    }
}
