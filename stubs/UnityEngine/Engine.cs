// Stand-in for the Unity player loop (engine not available here). Stand-in-only static class
// Engine: the frame driver (Frame, Reset, Roots, QuitRequested) and the lifecycle Unity
// runs on behaviours: Awake when first active in the hierarchy, OnEnable/OnDisable on activation
// changes, Start before the first Update, Update each frame, coroutines resumed after Update,
// Destroy carried out at the end of the frame. Also Coroutine, YieldInstruction, WaitForSeconds
// and AsyncOperation. Time is simulated: each frame adds Time.deltaTime; nothing sleeps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        // Lifecycle methods of one behaviour type, found by reflection (any visibility) on its
        // class chain, as Unity does.
        internal sealed class Lifecycle
        {
            public MethodInfo Awake;
            public MethodInfo OnEnable;
            public MethodInfo Start;
            public MethodInfo Update;
            public MethodInfo OnDisable;
            public MethodInfo OnDestroy;
        }

        private struct PendingDestroy
        {
            public Object Target;
            public double Time;
        }

        private static readonly Dictionary<Type, Lifecycle> s_LifeCache = new Dictionary<Type, Lifecycle>();
        private static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        private static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
        private static readonly List<AsyncOperation> s_AsyncOperations = new List<AsyncOperation>();

        // While above zero (scene builder running, Instantiate copying) nothing wakes; the
        // objects are woken once the work is done.
        internal static int s_WakeSuppress;
        internal static bool s_InFrame;

        /// <summary>Set by Application.Quit().</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>The live root GameObjects, in creation order.</summary>
        public static List<GameObject> Roots
        {
            get
            {
                List<GameObject> roots = new List<GameObject>();
                foreach (GameObject go in s_GameObjects)
                {
                    if (!go.m_Destroyed && go.transform.m_Parent == null)
                    {
                        roots.Add(go);
                    }
                }
                return roots;
            }
        }

        #region Frame loop

        /// <summary>
        /// One frame: Time advances by Time.deltaTime, then Start for behaviours that have not
        /// started, Update, scene loads in progress, coroutines, and the destroys due.
        /// </summary>
        public static void Frame()
        {
            Time.s_FrameCount++;
            Time.s_Time = Time.s_FrameCount * Time.k_DeltaTimeExact;
            s_InFrame = true;
            try
            {
                RunStarts();
                RunUpdates();
                RunAsyncOperations();
                RunCoroutines();
                ProcessDestroys();
                Compact();
            }
            finally
            {
                s_InFrame = false;
            }
        }

        /// <summary>
        /// Destroys every object at once (without calling the game's OnDisable/OnDestroy), stops
        /// every coroutine and clears time, the loaded scene, the PlayerPrefs cache, Resources,
        /// input and screen state and QuitRequested. Registered scene builders are kept.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in s_GameObjects.ToArray())
            {
                MarkDestroyed(go);
            }
            s_GameObjects.Clear();
            s_Behaviours.Clear();
            foreach (Coroutine co in s_Coroutines)
            {
                co.m_Done = true;
            }
            s_Coroutines.Clear();
            s_Destroys.Clear();
            s_AsyncOperations.Clear();
            s_WakeSuppress = 0;
            s_InFrame = false;
            Time.s_Time = 0;
            Time.s_FrameCount = 0;
            SceneManager.ResetState();
            PlayerPrefs.ResetCache();
            Resources.Clear();
            Input.ResetState();
            Screen.ResetState();
            Debug.CloseLog();
            QuitRequested = false;
        }

        private static void RunStarts()
        {
            // Starts here, like the Updates below, run in the order the behaviours were
            // registered. Unity would also honour the DefaultExecutionOrder attribute and the
            // Script Execution Order settings, which nothing in this stub reads.
            foreach (Behaviour b in s_Behaviours.ToArray())
            {
                if (b.m_Destroyed || b.m_Started || !b.m_OnEnableCalled || IsPendingDestroy(b))
                {
                    continue;
                }
                b.m_Started = true;
                MethodInfo start = b.m_Life.Start;
                if (start == null)
                {
                    continue;
                }
                object result = Call(start, b);
                IEnumerator routine = result as IEnumerator;
                if (routine != null && b is MonoBehaviour && !b.m_Destroyed)
                {
                    StartCoroutine((MonoBehaviour)b, routine);
                }
            }
        }

        private static void RunUpdates()
        {
            foreach (Behaviour b in s_Behaviours.ToArray())
            {
                MethodInfo update = b.m_Life.Update;
                if (update == null || b.m_Destroyed || !b.m_Started || !b.m_OnEnableCalled || IsPendingDestroy(b))
                {
                    continue;
                }
                Call(update, b);
            }
        }

        private static bool IsPendingDestroy(Behaviour b)
        {
            if (b.m_PendingDestroy)
            {
                return true;
            }
            for (Transform t = b.m_GameObject.transform; t != null; t = t.m_Parent)
            {
                if (t.m_GameObject.m_PendingDestroy)
                {
                    return true;
                }
            }
            return false;
        }

        private static void Compact()
        {
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_GameObjects.RemoveAll(go => go.m_Destroyed);
        }

        #endregion

        #region Lifecycle

        /// <summary>
        /// Only these six messages are looked up and called in this stub. Unity also calls a game's
        /// LateUpdate, FixedUpdate, OnGUI, OnApplicationQuit and collision or trigger messages, but
        /// here they never run.
        /// </summary>
        internal static Lifecycle GetLifecycle(Type type)
        {
            Lifecycle life;
            if (!s_LifeCache.TryGetValue(type, out life))
            {
                life = new Lifecycle();
                life.Awake = FindMessage(type, "Awake");
                life.OnEnable = FindMessage(type, "OnEnable");
                life.Start = FindMessage(type, "Start");
                life.Update = FindMessage(type, "Update");
                life.OnDisable = FindMessage(type, "OnDisable");
                life.OnDestroy = FindMessage(type, "OnDestroy");
                s_LifeCache[type] = life;
            }
            return life;
        }

        private static MethodInfo FindMessage(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null && !m.IsAbstract && !m.ContainsGenericParameters)
                {
                    return m;
                }
            }
            return null;
        }

        /// <summary>Calls a game method; an exception is logged and the frame goes on.</summary>
        internal static object Call(MethodInfo method, object target)
        {
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        /// <summary>Runs a game handler; an exception is logged and the caller goes on.</summary>
        internal static void SafeCall(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void RegisterGameObject(GameObject go)
        {
            s_GameObjects.Add(go);
        }

        internal static void RegisterComponent(Component component)
        {
            Behaviour b = component as Behaviour;
            if (b == null)
            {
                return;
            }
            b.m_Life = GetLifecycle(b.GetType());
            s_Behaviours.Add(b);
            if (s_WakeSuppress == 0 && b.m_GameObject.activeInHierarchy)
            {
                WakeComponent(b);
            }
        }

        // Awake once, then OnEnable if the behaviour is enabled and still active.
        internal static void WakeComponent(Behaviour b)
        {
            if (b.m_Destroyed)
            {
                return;
            }
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                Call(b.m_Life.Awake, b);
            }
            if (b.m_Destroyed || !b.m_GameObject.activeInHierarchy)
            {
                return;
            }
            if (b.m_Enabled && !b.m_OnEnableCalled)
            {
                b.m_OnEnableCalled = true;
                Call(b.m_Life.OnEnable, b);
            }
        }

        /// <summary>Wakes the behaviours of a GameObject tree that has just become active.</summary>
        internal static void Activate(GameObject go)
        {
            if (s_WakeSuppress > 0)
            {
                return;
            }
            ActivateTree(go);
        }

        private static void ActivateTree(GameObject go)
        {
            if (go.m_Destroyed || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    WakeComponent(b);
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf)
                {
                    ActivateTree(child.m_GameObject);
                }
            }
        }

        /// <summary>
        /// A GameObject tree has just become inactive: OnDisable on its enabled behaviours and
        /// its coroutines stop.
        /// </summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null || b.m_Destroyed)
                {
                    continue;
                }
                if (b.m_OnEnableCalled)
                {
                    b.m_OnEnableCalled = false;
                    Call(b.m_Life.OnDisable, b);
                    b.OnEngineDisable();
                }
                MonoBehaviour mb = b as MonoBehaviour;
                if (mb != null)
                {
                    StopCoroutines(mb);
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf)
                {
                    Deactivate(child.m_GameObject);
                }
            }
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.m_Enabled == value)
            {
                return;
            }
            b.m_Enabled = value;
            if (b.m_Destroyed || !b.m_Awoken || b.m_GameObject == null || !b.m_GameObject.activeInHierarchy)
            {
                return;
            }
            if (value && !b.m_OnEnableCalled)
            {
                b.m_OnEnableCalled = true;
                Call(b.m_Life.OnEnable, b);
            }
            else if (!value && b.m_OnEnableCalled)
            {
                b.m_OnEnableCalled = false;
                Call(b.m_Life.OnDisable, b);
                b.OnEngineDisable();
            }
        }

        /// <summary>
        /// After a scene builder: wakes, in creation order, every behaviour that is active in the
        /// hierarchy and not yet awake (or enabled and not yet OnEnabled).
        /// </summary>
        internal static void WakeSweep()
        {
            if (s_WakeSuppress > 0)
            {
                return;
            }
            foreach (Behaviour b in s_Behaviours.ToArray())
            {
                if (b.m_Destroyed || !b.m_GameObject.activeInHierarchy)
                {
                    continue;
                }
                if (!b.m_Awoken || (b.m_Enabled && !b.m_OnEnableCalled))
                {
                    WakeComponent(b);
                }
            }
        }

        #endregion

        #region Destroy

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (!Object.IsAlive(obj))
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                return;
            }
            if (t <= 0f)
            {
                if (obj.m_PendingDestroy)
                {
                    return;
                }
                obj.m_PendingDestroy = true;
            }
            PendingDestroy pending;
            pending.Target = obj;
            pending.Time = Time.s_Time + Math.Max(0f, t);
            s_Destroys.Add(pending);
        }

        /// <summary>Carries out the destroys that are due (end of frame).</summary>
        internal static void ProcessDestroys()
        {
            for (int i = 0; i < s_Destroys.Count; i++)
            {
                PendingDestroy pending = s_Destroys[i];
                if (pending.Time > Time.s_Time + 1e-6)
                {
                    continue;
                }
                s_Destroys.RemoveAt(i);
                i--;
                DestroyNow(pending.Target, true);
            }
        }

        /// <summary>Destroys at once; with callbacks, OnDisable then OnDestroy run as in Unity.</summary>
        internal static void DestroyNow(Object obj, bool callbacks)
        {
            if (!Object.IsAlive(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (callbacks)
                {
                    if (go.activeInHierarchy)
                    {
                        Deactivate(go);
                    }
                    CallOnDestroy(go);
                    if (go.m_Destroyed)
                    {
                        return;
                    }
                }
                Transform t = go.transform;
                if (t.m_Parent != null)
                {
                    t.m_Parent.m_Children.Remove(t);
                    t.m_Parent = null;
                }
                MarkDestroyed(go);
                return;
            }

            Component component = obj as Component;
            if (component != null)
            {
                Behaviour b = component as Behaviour;
                if (b != null && callbacks)
                {
                    if (b.m_OnEnableCalled)
                    {
                        b.m_OnEnableCalled = false;
                        Call(b.m_Life.OnDisable, b);
                        b.OnEngineDisable();
                    }
                    if (b.m_Awoken)
                    {
                        Call(b.m_Life.OnDestroy, b);
                    }
                }
                MonoBehaviour mb = component as MonoBehaviour;
                if (mb != null)
                {
                    StopCoroutines(mb);
                }
                if (component.m_GameObject != null)
                {
                    component.m_GameObject.m_Components.Remove(component);
                }
                component.m_Destroyed = true;
                return;
            }

            obj.m_Destroyed = true;
        }

        private static void CallOnDestroy(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.m_Awoken && !b.m_Destroyed)
                {
                    Call(b.m_Life.OnDestroy, b);
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                CallOnDestroy(child.m_GameObject);
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components)
            {
                c.m_Destroyed = true;
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    StopCoroutines(mb);
                }
            }
            foreach (Transform child in go.transform.m_Children)
            {
                MarkDestroyed(child.m_GameObject);
            }
        }

        #endregion

        #region Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (!Object.IsAlive(owner) || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (Object.IsAlive(owner) ? owner.name : "null") + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Coroutines)
            {
                if (ReferenceEquals(co.m_Owner, owner))
                {
                    co.m_Done = true;
                }
            }
        }

        // Runs the routine up to its next yield and records what it waits for.
        private static void Step(Coroutine co)
        {
            if (co.m_Done)
            {
                return;
            }
            bool more;
            try
            {
                more = co.m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (co.m_Done)
            {
                // Stopped from inside its own step.
                return;
            }
            if (!more)
            {
                Finish(co);
                return;
            }

            object yielded = co.m_Routine.Current;
            co.m_WaitCoroutine = null;
            co.m_WaitOperation = null;
            co.m_ResumeFrame = Time.s_FrameCount + 1;
            co.m_ResumeTime = 0;

            WaitForSeconds seconds = yielded as WaitForSeconds;
            if (seconds != null)
            {
                co.m_ResumeTime = Time.s_Time + seconds.m_Seconds;
                return;
            }
            AsyncOperation operation = yielded as AsyncOperation;
            if (operation != null)
            {
                co.m_WaitOperation = operation;
                return;
            }
            Coroutine child = yielded as Coroutine;
            IEnumerator nested = yielded as IEnumerator;
            if (child == null && nested != null)
            {
                child = StartCoroutine(co.m_Owner, nested);
            }
            if (child != null && !child.m_Done)
            {
                co.m_WaitCoroutine = child;
                child.m_Waiters.Add(co);
            }
        }

        private static void Finish(Coroutine co)
        {
            co.m_Done = true;
            foreach (Coroutine waiter in co.m_Waiters.ToArray())
            {
                if (!waiter.m_Done && ReferenceEquals(waiter.m_WaitCoroutine, co))
                {
                    waiter.m_WaitCoroutine = null;
                    Step(waiter);
                }
            }
            co.m_Waiters.Clear();
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done)
                {
                    continue;
                }
                if (!Object.IsAlive(co.m_Owner) || !co.m_Owner.m_GameObject.activeInHierarchy)
                {
                    co.m_Done = true;
                    continue;
                }
                if (co.m_WaitCoroutine != null || Time.s_FrameCount < co.m_ResumeFrame)
                {
                    continue;
                }
                if (co.m_WaitOperation != null)
                {
                    if (!co.m_WaitOperation.isDone)
                    {
                        continue;
                    }
                }
                else if (Time.s_Time + 1e-6 < co.m_ResumeTime)
                {
                    continue;
                }
                Step(co);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        #endregion

        #region Scene loads in progress

        internal static void AddAsyncOperation(AsyncOperation operation)
        {
            s_AsyncOperations.Add(operation);
        }

        // Progress climbs 0.1 a frame up to 0.9; the frame after, the scene loads.
        private static void RunAsyncOperations()
        {
            foreach (AsyncOperation operation in s_AsyncOperations.ToArray())
            {
                if (operation.m_Steps < 9)
                {
                    operation.m_Steps++;
                    operation.m_Progress = Math.Min(0.9f, operation.m_Steps / 10f);
                    continue;
                }
                s_AsyncOperations.Remove(operation);
                SceneManager.LoadNow(operation.m_SceneName);
                operation.m_Progress = 1f;
                operation.m_IsDone = true;
            }
        }

        #endregion
    }

    public class YieldInstruction
    {
    }

    /// <summary>A running coroutine; yield it to wait until it completes.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal bool m_Done;
        internal int m_ResumeFrame;
        internal double m_ResumeTime;
        internal Coroutine m_WaitCoroutine;
        internal AsyncOperation m_WaitOperation;
        internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
        }
    }

    /// <summary>Suspends a coroutine until Time.time reaches the time it was yielded plus seconds.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    /// <summary>A scene load in progress (SceneManager.LoadSceneAsync).</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string m_SceneName;
        internal int m_Steps;
        internal float m_Progress;
        internal bool m_IsDone;

        public bool isDone
        {
            get { return m_IsDone; }
        }

        public float progress
        {
            get { return m_Progress; }
        }
    }
}
