// Stands in for the Unity engine: the script runner (script messages, coroutines, Invoke timers, destroys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public partial class MonoBehaviour
    {
        internal bool m_Awoken, m_Started, m_Live;
    }

    internal static class Runner
    {
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_Methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        internal static int s_Frame;
        static float s_FixedTime;

        class InvokeEntry { public MonoBehaviour owner; public string method; public float due, repeat; }

        // --- messages ---
        static MethodInfo Find(Type type, string name, int args)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name + "/" + args);
            if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == args) { found = m; break; }
            return s_Methods[key] = found;
        }

        // Calls a method by name with no argument or the one given; found tells whether it exists.
        internal static object Invoke(MonoBehaviour mb, string name, object value, out bool found)
        {
            Type type = mb.GetType();
            MethodInfo m = value != null ? Find(type, name, 1) ?? Find(type, name, 0) : Find(type, name, 0) ?? Find(type, name, 1);
            found = m != null;
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }
        internal static bool Call(MonoBehaviour mb, string name, object value)
        {
            Invoke(mb, name, value, out bool found);
            return found;
        }
        static object Message(MonoBehaviour mb, string name)
        {
            return Find(mb.GetType(), name, 0) == null ? null : Invoke(mb, name, null, out _);
        }

        // --- lifecycle ---
        internal static void Added(MonoBehaviour mb)
        {
            if (mb.m_GameObject.activeInHierarchy) Wake(mb);
        }
        static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_GameObject.activeInHierarchy) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                s_Behaviours.Add(mb);
                Message(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_Live && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) Enable(mb);
        }
        static void Enable(MonoBehaviour mb) { mb.m_Live = true; Message(mb, "OnEnable"); }
        static void Disable(MonoBehaviour mb) { mb.m_Live = false; Message(mb, "OnDisable"); }

        internal static void EnabledChanged(MonoBehaviour mb, bool value)
        {
            if (value && !mb.m_Live) Wake(mb);
            else if (!value && mb.m_Live) Disable(mb);
        }

        // After SetActive or a parent change: wakes or sends OnDisable through the part of the tree that changed.
        internal static void HierarchyChanged(GameObject root, bool wasActive)
        {
            bool now = root.activeInHierarchy;
            if (now != wasActive) Walk(root, now, true);
        }
        static void Walk(GameObject go, bool active, bool root)
        {
            if ((!go.m_ActiveSelf && !root) || go.m_Destroyed) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
                if (active) Wake(mb);
                else
                {
                    if (mb.m_Live) Disable(mb);
                    StopCoroutines(mb, co => true);
                }
            }
            foreach (Transform t in go.transform.m_Children.ToArray()) Walk(t.gameObject, active, false);
        }

        // --- destroy ---
        internal static void QueueDestroy(Object obj, float t)
        {
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                List<GameObject> tree = new List<GameObject>();
                go.Collect(tree);
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_Components.ToArray()) if (c is MonoBehaviour mb) Retire(mb);
                Transform parent = go.transform.m_Parent;
                if (parent != null) parent.m_Children.Remove(go.transform);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_Components) c.m_Destroyed = true;
                    g.OnDestroyNow();
                }
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb) Retire(mb);
                comp.m_Destroyed = true;
                comp.m_GameObject?.m_Components.Remove(comp);
            }
            else obj.OnDestroyNow();
        }
        static void Retire(MonoBehaviour mb)
        {
            if (mb.m_Live) Disable(mb);
            if (mb.m_Awoken) Message(mb, "OnDestroy");
            StopCoroutines(mb, co => true);
            s_Invokes.RemoveAll(i => i.owner == mb);
            s_Behaviours.Remove(mb);
        }

        // --- coroutines ---
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { m_Owner = owner, m_MethodName = name };
            c.m_Routines.Add(routine);
            s_Coroutines.Add(c);
            Advance(c);
            return c;
        }
        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in s_Coroutines) if (c.m_Owner == owner && !c.m_Done && which(c)) c.m_Done = true;
        }

        static void Advance(Coroutine c)
        {
            while (!c.m_Done)
            {
                IEnumerator top = c.m_Routines[c.m_Routines.Count - 1];
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; c.m_Routines.Clear(); }
                if (c.m_Done) return;
                if (!more)
                {
                    if (c.m_Routines.Count > 0) c.m_Routines.RemoveAt(c.m_Routines.Count - 1);
                    if (c.m_Routines.Count == 0) c.m_Done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.m_Routines.Add(nested); continue; }
                c.m_Wait = y;
                c.m_ResumeFrame = s_Frame + 1;
                c.m_WaitUntil = y is WaitForSeconds w ? Time.time + w.m_Seconds : 0f;
                return;
            }
        }

        static bool Ready(Coroutine c)
        {
            if (c.m_ResumeFrame > s_Frame) return false;
            switch (c.m_Wait)
            {
                case WaitForSeconds _: return Time.time >= c.m_WaitUntil;
                case WaitForEndOfFrame _: return false;
                case WWW www: return www.isDone;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.m_Done;
                default: return true;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done) continue;
                bool go = endOfFrame ? c.m_Wait is WaitForEndOfFrame : Ready(c);
                if (go) { c.m_ResumeFrame = int.MaxValue; Advance(c); }
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        // --- Invoke ---
        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            s_Invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + delay, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_Invokes.Exists(i => i.owner == owner && (method == null || i.method == method));
        }
        static void RunInvokes()
        {
            foreach (InvokeEntry i in s_Invokes.ToArray())
            {
                if (i.due > Time.time || !s_Invokes.Contains(i)) continue;
                if (i.repeat > 0f) i.due += i.repeat; else s_Invokes.Remove(i);
                if (i.owner.m_Destroyed) continue;
                if (!Call(i.owner, i.method, null))
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }

        // --- the frame ---
        static void Each(string message, bool onlyStarted)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.m_Live && !mb.m_Destroyed && (mb.m_Started || !onlyStarted)) Message(mb, message);
        }

        internal static void Frame(float deltaTime)
        {
            s_Frame++;
            Time.BeginFrame(deltaTime);
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Started || !mb.m_Live || mb.m_Destroyed) continue;
                mb.m_Started = true;
                if (Message(mb, "Start") is IEnumerator e) StartCoroutine(mb, e, "Start");
            }
            s_FixedTime += Time.deltaTime;
            // At most 10 fixed steps run per frame, and any leftover time stays in s_FixedTime for
            // later frames. Unity instead bounds catch-up through Time.maximumDeltaTime. A zero
            // fixedDeltaTime runs no FixedUpdate at all.
            for (int n = 0; s_FixedTime >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f && n < 10; n++)
            {
                s_FixedTime -= Time.fixedDeltaTime;
                Each("FixedUpdate", true);
            }
            Each("Update", true);
            RunCoroutines(false);
            RunInvokes();
            Each("LateUpdate", true);
            Application.FinishLevelLoad();
            RunCoroutines(true);
            for (int pass = 0; pass < 10; pass++)
            {
                List<KeyValuePair<Object, float>> due = s_Destroys.FindAll(d => d.Value <= Time.time);
                if (due.Count == 0) break;
                s_Destroys.RemoveAll(d => d.Value <= Time.time);
                foreach (KeyValuePair<Object, float> d in due) DestroyNow(d.Key);
            }
            Time.EndFrame();
        }

        /// <summary>
        /// Unity has no counterpart to this. It destroys every live root object at once, so their
        /// live behaviours get OnDisable and awoken ones get OnDestroy. It then empties every queue
        /// and restarts the frame count and the fixed-step time.
        /// </summary>
        internal static void Reset()
        {
            foreach (GameObject go in GameObject.s_Scene.ToArray())
                if (!go.m_Destroyed && go.transform.m_Parent == null) DestroyNow(go);
            GameObject.s_Scene.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            s_Frame = 0;
            s_FixedTime = 0f;
        }
    }
}
