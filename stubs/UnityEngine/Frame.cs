// Stand-in for Unity's player loop: Time, coroutines, Invoke, the lifecycle messages and the
// frame step the host calls (Frame.Step). It does no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; internal set; } = 1 / 60f;
        public static float unscaledDeltaTime { get; internal set; } = 1 / 60f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        /// <summary>
        /// Advances only by the dt passed to Step, not by the wall clock as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float mSeconds; public WaitForSeconds(float seconds) { mSeconds = seconds; } }
    public class WaitForFixedUpdate : YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float mUntil;
        public WaitForSecondsRealtime(float time) { mUntil = Time.unscaledTime + time; }
        public override bool keepWaiting => Time.unscaledTime < mUntil - 1e-5f;
    }
    public class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> mPred;
        public WaitUntil(Func<bool> predicate) { mPred = predicate; }
        public override bool keepWaiting => !mPred();
    }
    public class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> mPred;
        public WaitWhile(Func<bool> predicate) { mPred = predicate; }
        public override bool keepWaiting => mPred();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        internal MonoBehaviour mOwner;
        internal string mName;
        internal bool mDone;
        internal object mWait;
        internal float mWaitUntil;
        internal int mFrame, mFixedStep;
    }

    /// <summary>The frame loop the host drives: one Step per frame.</summary>
    public static class Frame
    {
        internal static readonly List<GameObject> sObjects = new List<GameObject>();
        internal static int sSuspend;        // > 0 while a scene or a clone is being put together
        internal static int sBuildingAsset;  // > 0 while a prefab asset is built
        static readonly List<(Object obj, float at)> sDestroyQueue = new List<(Object, float)>();
        static readonly List<Coroutine> sRoutines = new List<Coroutine>();
        static float sFixedAcc;
        static int sFixedSteps;
        internal static string sPendingScene;

        /// <summary>Called every frame after the scripts' Update: the tween engine's hooks.</summary>
        public static event Action OnUpdate;
        /// <summary>Set by Application.Quit; the host stops when it sees it.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Runs one frame of dt seconds of real time.</summary>
        public static void Step(float dt = 1 / 60f)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.unscaledTime += dt;
            float scaled = dt * Time.timeScale;
            RunStarts();

            sFixedAcc += scaled;
            // No cap like Unity's maximumDeltaTime: a long dt runs every fixed step it covers,
            // e.g. dt 1 runs 50 steps of 0.02.
            while (sFixedAcc >= Time.fixedDeltaTime - 1e-6f)
            {
                sFixedAcc -= Time.fixedDeltaTime;
                sFixedSteps++;
                // Only deltaTime is switched; Time.time keeps the previous frame's value during
                // FixedUpdate, whereas Unity returns fixedTime there.
                Time.deltaTime = Time.fixedDeltaTime;
                Call("FixedUpdate");
                Physics2D.Step();
                RunRoutines(w => w is WaitForFixedUpdate);
            }

            Time.deltaTime = scaled;
            Time.time += scaled;
            Call("Update");
            RunInvokes();
            RunRoutines(w => !(w is WaitForFixedUpdate || w is WaitForEndOfFrame));
            Guard(() => OnUpdate?.Invoke());
            foreach (var a in Behaviours<Animator>()) Guard(() => a.Tick(Time.deltaTime));
            Call("LateUpdate");
            RunRoutines(w => w is WaitForEndOfFrame);
            RunDestroys();
            Input.EndFrame();
            if (sPendingScene != null)
            {
                var scene = sPendingScene;
                sPendingScene = null;
                SceneManagement.SceneManager.Build(scene);
            }
        }

        static IEnumerable<T> Behaviours<T>() where T : Behaviour
        {
            foreach (var go in sObjects.ToArray())
            {
                if (go.mDestroyed || !go.activeInHierarchy) continue;
                // Destroy is deferred, so components only get added while this runs.
                var list = go.mComponents;
                for (int i = 0; i < list.Count; i++)
                    if (list[i] is T b && b.enabled && !b.mDestroyed) yield return b;
            }
        }

        static void Call(string message)
        {
            foreach (var b in Behaviours<MonoBehaviour>())
                if (b.mStarted && b.gameObject.activeInHierarchy && b.enabled) Invoke(b, message);
        }

        static void RunStarts()
        {
            foreach (var b in Behaviours<MonoBehaviour>())
                if (!b.mStarted && b.mAwoken) { b.mStarted = true; Invoke(b, "Start"); }
        }

        /// <summary>Unity's rule: the most derived declaration of a message method, public or not.</summary>
        internal static MethodInfo FindMethod(Type t, string name)
        {
            var key = (t, name);
            if (sMethods.TryGetValue(key, out var m)) return m;
            for (var ty = t; ty != null && m == null; ty = ty.BaseType)
                m = ty.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return sMethods[key] = m;
        }
        static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Invoke(Component c, string name, object arg = null, bool withArg = false)
        {
            var m = FindMethod(c.GetType(), name);
            if (m == null) return;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { ConvertArg(arg, ps[0].ParameterType) };
            try
            {
                var r = m.Invoke(c, args);
                if (r is IEnumerator e && c is MonoBehaviour mb) StartRoutine(mb, e);
            }
            catch (TargetInvocationException ex) { LogException(ex.InnerException); }
        }

        internal static object ConvertArg(object v, Type t)
        {
            if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(v)) return v;
            if (v is string s && t.IsEnum) return Enum.Parse(t, s);
            try { return Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture); }
            catch { return t.IsValueType ? Activator.CreateInstance(t) : null; }
        }

        internal static void Send(GameObject go, string method, object value)
        {
            foreach (var c in go.mComponents.ToArray()) if (c is MonoBehaviour && !c.mDestroyed) Invoke(c, method, value);
        }

        internal static void Guard(Action a)
        {
            try { a(); } catch (Exception ex) { LogException(ex); }
        }
        static void LogException(Exception ex)
        {
            var frame = ex.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Console.WriteLine($"Exception: {ex.GetType().Name}: {ex.Message} {frame}");
        }

        // ---- lifecycle ----
        internal static void ComponentAdded(Component c)
        {
            if (sSuspend > 0 || c.gameObject.mIsAsset || !c.gameObject.activeInHierarchy) return;
            Wake(c);
        }

        static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.mDestroyed) return;
            if (!mb.mAwoken) { mb.mAwoken = true; Invoke(mb, "Awake"); }
            if (mb.enabled && !mb.mDestroyed && mb.gameObject.activeInHierarchy) Invoke(mb, "OnEnable");
        }

        /// <summary>Sends Awake/OnEnable (or OnDisable) down a tree whose activeInHierarchy changed.</summary>
        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (sSuspend > 0 || go.mIsAsset) return;
            Propagate(go, nowActive);
        }

        static void Propagate(GameObject go, bool nowActive)
        {
            if (go.mDestroyed) return;
            foreach (var c in go.mComponents.ToArray())
            {
                if (nowActive) Wake(c);
                else if (c is MonoBehaviour mb && mb.enabled && mb.mAwoken)
                {
                    foreach (var r in mb.mRoutines) r.mDone = true;
                    Invoke(mb, "OnDisable");
                }
            }
            foreach (var ch in go.transform.mChildren.ToArray())
                if (ch.gameObject.mActiveSelf) Propagate(ch.gameObject, nowActive);
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (!(b is MonoBehaviour mb) || sSuspend > 0) return;
            if (enabled) Wake(mb);
            else if (mb.mAwoken) Invoke(mb, "OnDisable");
        }

        /// <summary>Awakes a freshly built or cloned tree if it is active.</summary>
        internal static void ActivateTree(GameObject root)
        {
            if (root.activeInHierarchy && !root.mIsAsset) Propagate(root, true);
        }

        /// <summary>Builds a scene: objects made in build get their Awake/OnEnable once all exist, in
        /// the order they were made (Unity fixes no order between objects; this one is the builder's).</summary>
        public static void Load(Action build)
        {
            int first = sObjects.Count;
            sSuspend++;
            try { build(); }
            finally { sSuspend--; }
            foreach (var go in sObjects.Skip(first).ToArray())
                foreach (var c in go.mComponents.ToArray())
                    if (go.activeInHierarchy && !go.mIsAsset && !(c is MonoBehaviour mb && mb.mAwoken)) Wake(c);
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object o, float t) => sDestroyQueue.Add((o, Time.time + t));

        static void RunDestroys()
        {
            var due = sDestroyQueue.Where(d => d.at <= Time.time + 1e-5f).ToList();
            sDestroyQueue.RemoveAll(d => due.Contains(d));
            foreach (var d in due) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Propagate(go, false);
                Kill(go);
                go.transform.mParent?.mChildren.Remove(go.transform);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb && mb.mAwoken)
                {
                    if (mb.enabled && c.gameObject.activeInHierarchy) Invoke(mb, "OnDisable");
                    Invoke(mb, "OnDestroy");
                }
                c.gameObject.mComponents.Remove(c);
                c.mDestroyed = true;
            }
            else o.mDestroyed = true;
        }

        static void Kill(GameObject go)
        {
            foreach (var ch in go.transform.mChildren.ToArray()) Kill(ch.gameObject);
            foreach (var c in go.mComponents.ToArray())
                if (c is MonoBehaviour mb && mb.mAwoken) Invoke(mb, "OnDestroy");
            foreach (var c in go.mComponents) c.mDestroyed = true;
            go.mDestroyed = true;
            sObjects.Remove(go);
        }

        /// <summary>Destroys every scene object not kept by DontDestroyOnLoad.</summary>
        internal static void UnloadScene()
        {
            foreach (var go in sObjects.ToArray())
                if (!go.mDestroyed && go.transform.mParent == null && !go.mDontDestroy) DestroyNow(go);
            sDestroyQueue.RemoveAll(d => d.obj == null);
        }

        /// <summary>Forgets every object and timer: a fresh start for the next run in this process.</summary>
        public static void Reset()
        {
            foreach (var go in sObjects.ToArray()) if (go.transform.mParent == null) Kill(go);
            sObjects.Clear(); sDestroyQueue.Clear(); sRoutines.Clear();
            sFixedAcc = 0; sPendingScene = null; QuitRequested = false; OnUpdate = null;
            Time.timeScale = 1; Time.time = 0; Time.unscaledTime = 0; Time.frameCount = 0;
            Input.SetKeys(new KeyCode[0]); Input.EndFrame();
            Physics2D.Reset();
        }

        // ---- coroutines and Invoke ----
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
        {
            // The owner is not checked: Unity refuses to start a coroutine on an inactive object
            // and logs an error, while this starts it.
            if (e == null) return null;
            var c = new Coroutine { mOwner = owner };
            c.mStack.Push(e);
            owner.mRoutines.Add(c);
            sRoutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            while (!c.mDone && c.mStack.Count > 0)
            {
                var top = c.mStack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { LogException(ex); c.mDone = true; break; }
                if (c.mDone) break;
                if (!more) { c.mStack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.mStack.Push(nested); continue; }
                c.mWait = y;
                c.mFrame = Time.frameCount;
                c.mFixedStep = sFixedSteps;
                if (y is WaitForSeconds w) c.mWaitUntil = Time.time + w.mSeconds;
                return;
            }
            c.mDone = true;
        }

        static void RunRoutines(Func<object, bool> kind)
        {
            foreach (var c in sRoutines.ToArray())
            {
                if (c.mDone || c.mOwner.mDestroyed || !kind(c.mWait)) continue;
                if (c.mWait is WaitForFixedUpdate ? c.mFixedStep == sFixedSteps : !(c.mWait is WaitForEndOfFrame) && c.mFrame == Time.frameCount) continue;
                if (c.mWait is WaitForSeconds && Time.time + 1e-5f < c.mWaitUntil) continue;
                if (c.mWait is CustomYieldInstruction cy && cy.keepWaiting) continue;
                if (c.mWait is Coroutine other && !other.mDone) continue;
                Advance(c);
            }
            sRoutines.RemoveAll(c => c.mDone || c.mOwner.mDestroyed);
            foreach (var c in sRoutines.Select(r => r.mOwner).Distinct().ToArray()) c.mRoutines.RemoveAll(r => r.mDone);
        }

        static void RunInvokes()
        {
            foreach (var go in sObjects.ToArray())
                foreach (var c in go.mComponents.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.mInvokes.Count == 0 || mb.mDestroyed) continue;
                    foreach (var inv in mb.mInvokes.ToArray())
                    {
                        if (inv.at > Time.time + 1e-5f) continue;
                        mb.mInvokes.Remove(inv);
                        if (inv.repeat >= 0) mb.mInvokes.Add((inv.method, inv.at + Mathf.Max(inv.repeat, 0.001f), inv.repeat));
                        Invoke(mb, inv.method);
                    }
                }
        }
    }
}
