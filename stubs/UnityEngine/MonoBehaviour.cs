// Stand-in for Unity's MonoBehaviour, coroutines, yield instructions and AsyncOperation, plus the engine's life cycle
// (Awake/OnEnable/Start/FixedUpdate/Update/LateUpdate/OnDisable/OnDestroy found by name through reflection),
// Invoke timers, deferred Destroy and Instantiate, driven frame by frame through UnityEngine.Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;    // Awake was called
        internal bool m_live;      // OnEnable was called and OnDisable not since
        internal bool m_started;   // Start was called

        internal override void OnEnabledChanged()
        {
            if (!m_awoken || m_destroyed || (object)m_gameObject == null || !m_gameObject.activeInHierarchy) return;
            if (m_enabled && !m_live)
            {
                m_live = true;
                Engine.CallMessage(this, Engine.InfoOf(GetType()).OnEnable);
            }
            else if (!m_enabled && m_live)
            {
                m_live = false;
                Engine.CallMessage(this, Engine.InfoOf(GetType()).OnDisable);
            }
        }

        public bool useGUILayout { get; set; } = true;

        public static void print(object message) => Debug.Log(message);

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!CanStartCoroutine()) return null;
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            if (!CanStartCoroutine()) return null;
            MethodInfo m = Engine.FindMethod(GetType(), methodName, value != null);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
            IEnumerator routine = (IEnumerator)m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            if (routine == null) return null;
            return Engine.StartCoroutine(this, routine, methodName);
        }

        bool CanStartCoroutine()
        {
            if ((object)m_gameObject == null || !m_gameObject.activeInHierarchy || m_destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return false;
            }
            return true;
        }

        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, c => c.routine == routine);
        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(this, c => c == routine);
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.methodName == methodName);
        public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);

        // ---- invoke ----
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
        public bool IsInvoking() => Engine.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => Engine.IsInvoking(this, methodName);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { None, NextFrame, Seconds, FixedUpdate, EndOfFrame, Routine, Async, Custom }

        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal Wait wait;
        internal double resumeAt;
        internal int yieldFrame;
        internal long yieldTick;
        internal Coroutine waitOn;
        internal AsyncOperation waitOp;
        internal CustomYieldInstruction waitCustom;
        internal List<Coroutine> waiters;

        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double m_until = -1;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (m_until < 0) m_until = Time.s_realtime + waitTime;
                if (Time.s_realtime + Engine.TimeEpsilon < m_until) return true;
                m_until = -1;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_predicate;
        public WaitUntil(Func<bool> predicate) { m_predicate = predicate; }
        public override bool keepWaiting => !m_predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_predicate;
        public WaitWhile(Func<bool> predicate) { m_predicate = predicate; }
        public override bool keepWaiting => m_predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_done;
        internal float m_progress;
        Action<AsyncOperation> m_completed;

        public AsyncOperation() { }

        public virtual bool isDone => m_done;
        public virtual float progress => m_progress;
        /// <summary>
        /// Only stored in this stub and never used to order anything, whereas in Unity the priority
        /// sets the order in which queued asynchronous operations run.
        /// </summary>
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;

        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value(this); else m_completed += value; }
            remove { m_completed -= value; }
        }

        internal void Complete()
        {
            if (m_done) return;
            m_done = true;
            m_progress = 1f;
            Action<AsyncOperation> c = m_completed;
            m_completed = null;
            if (c != null)
            {
                try { c(this); } catch (Exception e) { Engine.LogException(e); }
            }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_asset;
        public Object asset => m_asset;
    }

    // The engine loop: object registry, life cycle, coroutines, Invoke timers, destroy queue, cloning.
    internal static class Engine
    {
        internal const double TimeEpsilon = 1e-4;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
        static readonly List<PendingDestroy> pendingDestroy = new List<PendingDestroy>();
        internal static long tick;

        sealed class InvokeTimer
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeat;
            public bool cancelled;
        }

        struct PendingDestroy
        {
            public Object obj;
            public double due;
        }

        internal sealed class ScriptInfo
        {
            public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy;
        }

        static readonly Dictionary<Type, ScriptInfo> infos = new Dictionary<Type, ScriptInfo>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static void ResetState()
        {
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            tick = 0;
        }

        // ---------------- reflection ----------------
        internal static ScriptInfo InfoOf(Type t)
        {
            ScriptInfo i;
            if (infos.TryGetValue(t, out i)) return i;
            i = new ScriptInfo
            {
                Awake = FindMethod(t, "Awake", false, true),
                OnEnable = FindMethod(t, "OnEnable", false, true),
                Start = FindMethod(t, "Start", false, true),
                Update = FindMethod(t, "Update", false, true),
                FixedUpdate = FindMethod(t, "FixedUpdate", false, true),
                LateUpdate = FindMethod(t, "LateUpdate", false, true),
                OnDisable = FindMethod(t, "OnDisable", false, true),
                OnDestroy = FindMethod(t, "OnDestroy", false, true),
            };
            infos[t] = i;
            return i;
        }

        // A method of the script by name, private ones and those of base scripts included.
        // withArg: prefer a one-parameter method (else a parameterless one); exactZero: only parameterless.
        internal static MethodInfo FindMethod(Type t, string name, bool withArg, bool exactZero = false)
        {
            int mode = exactZero ? 0 : withArg ? 2 : 1;
            var key = (t, name, mode);
            if (methods.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo zero = null, one = null;
            for (Type c = t; c != null && c != typeof(MonoBehaviour) && c != typeof(Behaviour) && c != typeof(Component) && c != typeof(Object); c = c.BaseType)
            {
                foreach (MethodInfo m in c.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 && zero == null) zero = m;
                    else if (n == 1 && one == null) one = m;
                }
            }
            MethodInfo result = mode == 0 ? zero : mode == 2 ? (one ?? zero) : (zero ?? one);
            methods[key] = result;
            return result;
        }

        internal static void CallMessage(MonoBehaviour mb, MethodInfo m)
        {
            if (m == null) return;
            try
            {
                object r = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
                if (r is IEnumerator e && m.Name == "Start" && mb.m_gameObject.activeInHierarchy)
                    StartCoroutine(mb, e, null);
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        /// <summary>
        /// Only the exception's type, message and first stack-trace line are logged here, whereas
        /// Unity logs the whole stack trace.
        /// </summary>
        internal static void LogException(Exception e)
        {
            string first = "";
            if (e.StackTrace != null)
            {
                string[] lines = e.StackTrace.Split('\n');
                if (lines.Length > 0) first = "\n" + lines[0].Trim();
            }
            Debug.Emit("Exception: " + e.GetType().Name + ": " + e.Message + first);
        }

        // ---------------- objects ----------------
        internal static void RegisterGameObject(GameObject go, bool raw = false)
        {
            go.m_scene = SceneState.SceneForNew();
            objects.Add(go);
            if (!raw)
            {
                Transform t = new Transform();
                t.m_gameObject = go;
                go.m_transform = t;
                go.m_components.Add(t);
            }
        }

        // GameObjects of the loaded scenes and DontDestroyOnLoad, in creation order.
        internal static IEnumerable<GameObject> LiveGameObjects()
        {
            for (int i = 0; i < objects.Count; i++)
            {
                GameObject g = objects[i];
                if (g.m_destroyed) continue;
                SceneData s = g.SceneOf();
                if (s != null && s.isLoaded) yield return g;
            }
        }

        internal static IEnumerable<Object> FindLive(Type type, bool includeInactive)
        {
            bool wantGo = type.IsAssignableFrom(typeof(GameObject));
            foreach (GameObject g in new List<GameObject>(LiveGameObjects()))
            {
                if (!includeInactive && !g.activeInHierarchy) continue;
                if (wantGo) yield return g;
                foreach (Component c in g.m_components.ToArray())
                    if (type.IsInstanceOfType(c) && !c.m_destroyed) yield return c;
            }
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (!Object.IsAlive(go))
            {
                Debug.LogError("Cannot add a component to a destroyed GameObject.");
                return null;
            }
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
            {
                Debug.LogError("AddComponent: '" + (type == null ? "null" : type.Name) + "' is not a component type that can be added.");
                return null;
            }
            if (type == typeof(Transform)) return go.m_transform;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && go.GetComponent(req) == null) AddComponent(go, req);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = go;
            go.m_components.Add(c);
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (go.activeInHierarchy) Awaken(mb);
            }
            return c;
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (mb.m_destroyed) return;
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                CallMessage(mb, InfoOf(mb.GetType()).Awake);
            }
            if (mb.m_destroyed || !mb.m_gameObject.activeInHierarchy) return;
            if (mb.m_enabled && !mb.m_live)
            {
                mb.m_live = true;
                CallMessage(mb, InfoOf(mb.GetType()).OnEnable);
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (mb.m_live)
            {
                mb.m_live = false;
                CallMessage(mb, InfoOf(mb.GetType()).OnDisable);
            }
        }

        // ---------------- activation ----------------
        internal struct ActiveSnapshot
        {
            public GameObject go;
            public bool was;
        }

        internal static ActiveSnapshot SnapshotActive(GameObject go) => new ActiveSnapshot { go = go, was = go.activeInHierarchy };

        internal static void ApplyActiveChanges(ActiveSnapshot s)
        {
            bool now = s.go.activeInHierarchy;
            if (now == s.was) return;
            // the objects of the subtree whose state follows the root's
            var list = new List<GameObject>();
            var stack = new Stack<Transform>();
            stack.Push(s.go.m_transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (t.m_gameObject != s.go && !t.m_gameObject.m_activeSelf) continue;
                list.Add(t.m_gameObject);
                for (int i = t.m_children.Count - 1; i >= 0; i--) stack.Push(t.m_children[i]);
            }
            foreach (GameObject g in list)
            {
                if (g.m_destroyed || g.activeInHierarchy != now) continue;
                foreach (Component c in g.m_components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.m_destroyed) continue;
                    if (now)
                    {
                        if (!g.activeInHierarchy) break;
                        Awaken(mb);
                    }
                    else
                    {
                        Disable(mb);
                        StopCoroutines(mb, x => true);
                    }
                }
            }
        }

        internal static void MarkDontDestroyOnLoad(GameObject go)
        {
            Transform root = go.m_transform.root;
            GameObject r = root.m_gameObject;
            SceneData s = r.m_scene;
            if (s == SceneState.assets || s == SceneState.dontDestroy) return;
            r.m_scene = SceneState.dontDestroy;
        }

        // ---------------- frame phases ----------------
        internal static void RunStarts()
        {
            tick++;
            for (int pass = 0; pass < 16; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (mb.m_started || !mb.m_live || mb.m_destroyed) continue;
                    mb.m_started = true;
                    any = true;
                    CallMessage(mb, InfoOf(mb.GetType()).Start);
                }
                if (!any) break;
            }
        }

        internal enum Phase { Fixed, Update, Late }

        internal static void RunUpdates(Phase phase)
        {
            tick++;
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.m_started || !mb.m_live || mb.m_destroyed) continue;
                ScriptInfo i = InfoOf(mb.GetType());
                MethodInfo m = phase == Phase.Fixed ? i.FixedUpdate : phase == Phase.Update ? i.Update : i.LateUpdate;
                if (m != null) CallMessage(mb, m);
            }
        }

        internal static void RunInvokes()
        {
            tick++;
            double now = Time.s_time;
            foreach (InvokeTimer t in invokes.ToArray())
            {
                int n = 0;
                while (!t.cancelled && now + TimeEpsilon >= t.due && n++ < 1000)
                {
                    if (!Object.IsAlive(t.owner)) { t.cancelled = true; break; }
                    MethodInfo m = FindMethod(t.owner.GetType(), t.method, false, true);
                    if (m == null)
                    {
                        Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
                        t.cancelled = true;
                        break;
                    }
                    if (t.repeat > 0f) t.due += t.repeat;
                    else if (t.repeat == 0f) t.due = now + TimeEpsilon * 2;
                    else t.cancelled = true;
                    CallMessage(t.owner, m);
                    if (t.repeat == 0f) break;
                }
            }
            invokes.RemoveAll(x => x.cancelled);
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            invokes.Add(new InvokeTimer { owner = mb, method = method, due = Time.s_time + time, repeat = repeat < 0f ? -1f : repeat });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            foreach (InvokeTimer t in invokes)
                if (t.owner == (object)mb && (method == null || t.method == method)) t.cancelled = true;
        }

        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            foreach (InvokeTimer t in invokes)
                if (!t.cancelled && t.owner == (object)mb && (method == null || t.method == method)) return true;
            return false;
        }

        // ---------------- coroutines ----------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines)
                if (!c.done && c.owner == (object)owner && match(c)) c.done = true;
        }

        // Runs the coroutine up to its next yield and records what it waits for.
        static void Step(Coroutine c)
        {
            while (true)
            {
                if (c.done) return;
                if (c.owner.m_destroyed) { c.done = true; return; }
                bool moved;
                try { moved = c.routine.MoveNext(); }
                catch (Exception e) { LogException(e); Finish(c); return; }
                if (c.done) return;   // stopped from inside
                if (!moved) { Finish(c); return; }
                object y = c.routine.Current;
                c.yieldFrame = Time.frameCount;
                c.yieldTick = tick;
                c.waitOn = null; c.waitOp = null; c.waitCustom = null;
                switch (y)
                {
                    case null:
                        c.wait = Coroutine.Wait.NextFrame; return;
                    case WaitForSeconds ws:
                        c.wait = Coroutine.Wait.Seconds; c.resumeAt = Time.s_time + ws.m_Seconds; return;
                    case WaitForFixedUpdate _:
                        c.wait = Coroutine.Wait.FixedUpdate; return;
                    case WaitForEndOfFrame _:
                        c.wait = Coroutine.Wait.EndOfFrame; return;
                    case Coroutine other:
                        if (other.done) continue;
                        WaitFor(c, other); return;
                    case AsyncOperation op:
                        c.wait = Coroutine.Wait.Async; c.waitOp = op; return;
                    case CustomYieldInstruction cy:
                        c.wait = Coroutine.Wait.Custom; c.waitCustom = cy; return;
                    case IEnumerator nested:
                        Coroutine child = StartCoroutine(c.owner, nested, null);
                        if (child.done) continue;
                        WaitFor(c, child); return;
                    default:
                        c.wait = Coroutine.Wait.NextFrame; return;
                }
            }
        }

        static void WaitFor(Coroutine c, Coroutine other)
        {
            c.wait = Coroutine.Wait.Routine;
            c.waitOn = other;
            if (other.waiters == null) other.waiters = new List<Coroutine>();
            other.waiters.Add(c);
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            if (c.waiters == null) return;
            foreach (Coroutine w in c.waiters.ToArray())
                if (!w.done && w.wait == Coroutine.Wait.Routine && w.waitOn == c) Step(w);
        }

        internal static void RunCoroutines(Coroutine.Wait kind)
        {
            tick++;
            long phaseTick = tick;
            int frame = Time.frameCount;
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.m_destroyed) { c.done = true; continue; }
                bool resume = false;
                if (kind == Coroutine.Wait.FixedUpdate || kind == Coroutine.Wait.EndOfFrame)
                    resume = c.wait == kind && c.yieldTick < phaseTick;
                else if (c.yieldFrame < frame)
                {
                    switch (c.wait)
                    {
                        case Coroutine.Wait.NextFrame: resume = true; break;
                        case Coroutine.Wait.Seconds: resume = Time.s_time + TimeEpsilon >= c.resumeAt; break;
                        case Coroutine.Wait.Async: resume = c.waitOp.isDone; break;
                        case Coroutine.Wait.Custom:
                            bool keep;
                            try { keep = c.waitCustom.keepWaiting; }
                            catch (Exception e) { LogException(e); keep = false; }
                            resume = !keep;
                            break;
                    }
                }
                if (resume) Step(c);
            }
        }

        internal static void CompactLists()
        {
            coroutines.RemoveAll(c => c.done);
            behaviours.RemoveAll(b => b.m_destroyed);
            objects.RemoveAll(g => g.m_destroyed);
        }

        // ---------------- destroy ----------------
        internal static void QueueDestroy(Object obj, float t)
        {
            if (obj.m_destroyed) return;
            pendingDestroy.Add(new PendingDestroy { obj = obj, due = t > 0f ? Time.s_time + t : double.MinValue });
        }

        internal static void FlushDestroys()
        {
            for (int guard = 0; guard < 100 && pendingDestroy.Count > 0; guard++)
            {
                var due = new List<Object>();
                double now = Time.s_time + TimeEpsilon;
                pendingDestroy.RemoveAll(p =>
                {
                    if (p.obj.m_destroyed) return true;
                    if (p.due <= now) { due.Add(p.obj); return true; }
                    return false;
                });
                if (due.Count == 0) break;
                foreach (Object o in due) DestroyNow(o, false);
            }
        }

        internal static void DestroyNow(Object obj, bool allowAssets)
        {
            if (obj.m_destroyed) return;
            if (!allowAssets && Resources.IsAsset(obj))
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c) DestroyComponent(c);
            else obj.m_destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            var list = new List<GameObject>();
            var stack = new Stack<Transform>();
            stack.Push(go.m_transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                list.Add(t.m_gameObject);
                for (int i = t.m_children.Count - 1; i >= 0; i--) stack.Push(t.m_children[i]);
            }
            foreach (GameObject g in list)
                foreach (Component c in g.m_components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_destroyed) Disable(mb);
            foreach (GameObject g in list)
                foreach (Component c in g.m_components.ToArray())
                    if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed) CallMessage(mb, InfoOf(mb.GetType()).OnDestroy);
            Transform p = go.m_transform.m_parent;
            if ((object)p != null) p.m_children.Remove(go.m_transform);
            foreach (GameObject g in list)
            {
                g.m_destroyed = true;
                foreach (Component c in g.m_components)
                {
                    c.m_destroyed = true;
                    if (c is MonoBehaviour mb) ForgetBehaviour(mb);
                }
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Disable(mb);
                if (mb.m_awoken) CallMessage(mb, InfoOf(mb.GetType()).OnDestroy);
                ForgetBehaviour(mb);
            }
            c.m_destroyed = true;
            if ((object)c.m_gameObject != null) c.m_gameObject.m_components.Remove(c);
        }

        static void ForgetBehaviour(MonoBehaviour mb)
        {
            mb.m_live = false;
            foreach (Coroutine co in coroutines) if (co.owner == (object)mb) co.done = true;
            foreach (InvokeTimer t in invokes) if (t.owner == (object)mb) t.cancelled = true;
        }

        // Destroys everything now (Host.Reset): callbacks run, errors are logged.
        internal static void DestroyAll()
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.m_destroyed && (object)g.m_transform != null && (object)g.m_transform.m_parent == null)
                    DestroyGameObject(g);
            ResetState();
        }

        // ---------------- messages ----------------
        internal static bool SendMessageTo(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) return false;
            bool received = false;
            foreach (Component c in go.m_components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_destroyed) continue;
                MethodInfo m = FindMethod(mb.GetType(), name, value != null);
                if (m == null) continue;
                received = true;
                object[] args = null;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1)
                {
                    object v = value;
                    if (v == null && ps[0].ParameterType.IsValueType) v = Activator.CreateInstance(ps[0].ParameterType);
                    args = new[] { v };
                }
                try { m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null); }
                catch (Exception e) { LogException(e); }
            }
            return received;
        }

        // ---------------- instantiate ----------------
        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return CloneHierarchy(go, parent, worldStays, pos, rot, null);
            if (original is Component comp)
            {
                var map = new Dictionary<Object, Object>();
                CloneHierarchy(comp.m_gameObject, parent, worldStays, pos, rot, map);
                return map[comp];
            }
            Object copy = (Object)NewInstance(original.GetType());
            CopyFields(original, copy, new Dictionary<Object, Object>(), original.GetType(), typeof(Object));
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static readonly HashSet<Type> coreTypes = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(GameObject) };

        static GameObject CloneHierarchy(GameObject src, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot, Dictionary<Object, Object> map)
        {
            map = map ?? new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneNode(src, map, pairs);
            root.name = src.name + "(Clone)";
            foreach (var p in pairs)
            {
                CopyFields(p.Key, p.Value, map, p.Key.GetType(), null);
                if (p.Key is Behaviour b) ((Behaviour)p.Value).m_enabled = b.m_enabled;
            }
            Transform t = root.m_transform, o = src.m_transform;
            if (Object.IsAlive(parent))
            {
                t.m_parent = parent;
                parent.m_children.Add(t);
            }
            if (pos.HasValue)
            {
                t.position = pos.Value;
                t.rotation = rot ?? Quaternion.identity;
            }
            else if ((object)t.m_parent == null || worldStays)
            {
                t.position = o.position;
                t.rotation = o.rotation;
            }
            if (root.activeInHierarchy)
                ApplyActiveChanges(new ActiveSnapshot { go = root, was = false });
            return root;
        }

        static GameObject CloneNode(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var g = new GameObject(src.name, true);
            g.tag = src.tag;
            g.layer = src.layer;
            g.m_activeSelf = src.m_activeSelf;
            map[src] = g;
            Transform st = src.m_transform;
            Transform t = new Transform();
            t.m_gameObject = g;
            g.m_transform = t;
            g.m_components.Add(t);
            map[st] = t;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                Component n = (Component)NewInstance(c.GetType());
                n.m_gameObject = g;
                g.m_components.Add(n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
                if (n is MonoBehaviour mb) behaviours.Add(mb);
            }
            foreach (Transform child in st.m_children.ToArray())
            {
                GameObject cg = CloneNode(child.m_gameObject, map, pairs);
                cg.m_transform.m_parent = t;
                t.m_children.Add(cg.m_transform);
            }
            return g;
        }

        static object NewInstance(Type t)
        {
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        // Copies the instance fields declared from 'type' down to (not including) the engine's core classes.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map, Type type, Type stopAt)
        {
            // Every instance field is copied here, private and non-serialized ones included, along
            // with delegate references. Unity's Instantiate carries over only serialized fields,
            // so any other field of a Unity clone keeps the value its constructor and initializers
            // give.
            for (Type c = type; c != null && c != typeof(object) && c != stopAt && !coreTypes.Contains(c); c = c.BaseType)
            {
                foreach (FieldInfo f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate || t.IsValueType || v is Type) return v;
            if (depth > 7) return v;
            if (v is Array arr)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType)
            {
                Type gd = t.GetGenericTypeDefinition();
                if (gd == typeof(List<>))
                {
                    IList src = (IList)v;
                    IList copy = (IList)Activator.CreateInstance(t, src.Count);
                    foreach (object e in src) copy.Add(CopyValue(e, map, depth + 1));
                    return copy;
                }
                // Dictionaries and hash sets become new collections holding the same keys and
                // values here. Unity does not serialize these types, so in a Unity clone they keep
                // whatever the field initializer gives them.
                if (gd == typeof(Dictionary<,>) || gd == typeof(HashSet<>))
                    return Activator.CreateInstance(t, v);
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && t.Assembly != typeof(Engine).Assembly
                && !t.Assembly.GetName().Name.StartsWith("System"))
            {
                object copy = NewInstance(t);
                for (Type c = t; c != null && c != typeof(object); c = c.BaseType)
                    foreach (FieldInfo f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
                return copy;
            }
            return v;
        }
    }
}
