// Stand-in for the engine's player loop: the per-frame script messages (found by reflection), coroutines,
// end-of-frame destruction and scene loading. The host and the tests drive it with PlayerLoop.RunFrame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        // > 0 while objects are being built (scene builder, Instantiate, new GameObject with components):
        // Awake/OnEnable wait until the whole tree is there, as when the engine loads a scene file.
        internal static int s_Deferred;
        // > 0 while a prefab builder runs: the objects made are assets, outside any scene.
        internal static int s_PrefabBuild;
        internal static bool s_InFrame;

        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        /// <summary>Runs one frame: Start of new scripts, FixedUpdate, Update, coroutines, LateUpdate,
        /// end-of-frame coroutines, destruction of destroyed objects, then a scene load asked for.</summary>
        public static void RunFrame()
        {
            SceneManager.LoadPending();
            Time.Advance();
            s_InFrame = true;
            try
            {
                StartPhase();
                // Every fixed step owed since the last frame runs here, with no limit, whereas the
                // engine caps one frame's catch-up by Time.maximumDeltaTime. For example, a
                // captureDeltaTime of 1 second with the default fixedDeltaTime of 0.02 gives 50
                // FixedUpdate calls in one frame here, and fewer in the engine.
                while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + 1e-5f && Time.fixedDeltaTime > 0f)
                {
                    Time.s_FixedTime += Time.fixedDeltaTime;
                    Time.s_InFixedStep = true;
                    try { SendToAll("FixedUpdate"); }
                    finally { Time.s_InFixedStep = false; }
                }
                SendToAll("Update");
                RunCoroutines(false);
                SendToAll("LateUpdate");
                RunCoroutines(true);
                DestroyPhase();
            }
            finally { s_InFrame = false; }
            SceneManager.LoadPending();
        }

        /// <summary>For tests: destroys every object (prefab assets too), stops every coroutine, drops a
        /// pending scene load, resets time, input and the PlayerPrefs cache. Registered scene and prefab
        /// builders are kept.</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.s_All.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
            GameObject.s_All.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_PendingDestroy.Clear();
            s_Deferred = 0;
            s_PrefabBuild = 0;
            SceneManager.ResetState();
            Resources.ResetState();
            Time.ResetState();
            Input.ResetState();
            PlayerPrefs.ResetState();
        }

        // ---- script messages ----
        internal static void Register(MonoBehaviour mb) { s_Behaviours.Add(mb); }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                                    null, Type.EmptyTypes, null);
                if (found != null) break;
            }
            s_Methods[key] = found;
            return found;
        }

        internal static object Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message);
            if (m == null) return null;
            try { return m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return null;
        }

        static void SendToAll(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.m_Started && mb.m_OnEnableCalled && !mb.m_Destroyed) Send(mb, message);
        }

        static void StartPhase()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Started || !mb.m_OnEnableCalled || mb.m_Destroyed) continue;
                mb.m_Started = true;
                if (Send(mb, "Start") is IEnumerator routine && mb.m_GameObject.activeInHierarchy)
                    StartCoroutine(mb, routine);
            }
        }

        // Awake (once) and OnEnable for the scripts of an object (and its children) that is now active in
        // the hierarchy.
        internal static void RefreshActivation(GameObject go, bool recurse = true)
        {
            if (s_Deferred > 0 || go.m_Destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
                if (!mb.m_Awoken)
                {
                    mb.m_Awoken = true;
                    Send(mb, "Awake");
                }
                if (mb.m_Enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && go.activeInHierarchy)
                {
                    mb.m_OnEnableCalled = true;
                    Send(mb, "OnEnable");
                }
            }
            if (!recurse) return;
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                RefreshActivation(child.m_GameObject);
        }

        // OnDisable for the enabled scripts of an object (and its children) that is no longer active in the
        // hierarchy; their coroutines stop.
        internal static void RefreshDeactivation(GameObject go)
        {
            if (go.m_Destroyed || go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || !mb.m_OnEnableCalled) continue;
                mb.m_OnEnableCalled = false;
                Send(mb, "OnDisable");
                StopCoroutines(mb, co => true);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                RefreshDeactivation(child.m_GameObject);
        }

        internal static void RefreshEnabled(MonoBehaviour mb)
        {
            if (mb.m_Enabled) RefreshActivation(mb.m_GameObject, false);
            else if (mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = false;
                Send(mb, "OnDisable");
            }
        }

        // ---- destruction ----
        internal static void ScheduleDestroy(Object obj, float when)
        {
            s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, when));
        }

        static void DestroyPhase()
        {
            foreach (KeyValuePair<Object, float> pair in s_PendingDestroy.ToArray())
            {
                if (pair.Value > Time.s_Time + 1e-5f) continue;
                s_PendingDestroy.Remove(pair);
                if (!pair.Key.m_Destroyed) DestroyNow(pair.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                List<GameObject> tree = new List<GameObject>();
                Collect(go, tree);
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_Components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_OnEnableCalled)
                        {
                            mb.m_OnEnableCalled = false;
                            Send(mb, "OnDisable");
                        }
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_Components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Send(mb, "OnDestroy");
                if (go.m_Transform.m_Parent != null) go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_Components) Forget(c);
                    g.m_Destroyed = true;
                    GameObject.s_All.Remove(g);
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed. Destroy the GameObject instead.");
            }
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb)
                {
                    if (mb.m_OnEnableCalled)
                    {
                        mb.m_OnEnableCalled = false;
                        Send(mb, "OnDisable");
                    }
                    if (mb.m_Awoken) Send(mb, "OnDestroy");
                }
                comp.m_GameObject.m_Components.Remove(comp);
                Forget(comp);
            }
            else obj.m_Destroyed = true;
        }

        static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.m_Transform.m_Children) Collect(child.m_GameObject, tree);
        }

        static void Forget(Component c)
        {
            c.m_Destroyed = true;
            if (c is MonoBehaviour mb)
            {
                s_Behaviours.Remove(mb);
                StopCoroutines(mb, co => true);
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
                if (ReferenceEquals(co.m_Owner, owner) && match(co)) Finish(co);
        }

        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            s_Coroutines.Remove(co);
        }

        // Runs the coroutine until its next yield and records what it waits for.
        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.m_Done) return; // stopped from inside itself
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested && !(current is Coroutine))
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Wait = current;
                co.m_WaitFrame = Time.frameCount;
                co.m_WaitStart = Time.s_Time;
                co.m_WaitInFrame = s_InFrame;
                return;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.activeInHierarchy) { Finish(co); continue; }
                if (Ready(co, endOfFrame)) Step(co);
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object wait = co.m_Wait;
            if (wait is WaitForEndOfFrame)
                return endOfFrame && (co.m_WaitInFrame ? Time.frameCount >= co.m_WaitFrame : Time.frameCount > co.m_WaitFrame);
            if (endOfFrame || Time.frameCount <= co.m_WaitFrame) return false;
            if (wait is WaitForSeconds ws) return Time.s_Time - co.m_WaitStart >= ws.m_Seconds - 1e-5f;
            if (wait is Coroutine inner) return inner.m_Done;
            // The WWW of this stub reports isDone at once, so a coroutine that yields one resumes
            // in the next frame, unlike the engine, where it waits until the download ends.
            if (wait is WWW www) return www.isDone;
            return true;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal int m_WaitFrame;
        internal float m_WaitStart;
        internal bool m_WaitInFrame;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator root)
        {
            m_Owner = owner;
            m_Root = root;
            m_Stack.Push(root);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
