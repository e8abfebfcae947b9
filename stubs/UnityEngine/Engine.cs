// Stand-in for the Unity player's core loop: the live objects, the lifecycle messages (Awake, OnEnable,
// Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke, Destroy, Instantiate,
// GameObject.Find, and the scenes and prefabs built from the table (SceneTable.cs) in place of Unity's files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        internal class InvokeEntry { public string method; public float at; public float repeat; }

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        static List<Component> s_DeferredAwake;
        static string s_PendingLevel;
        static float s_FixedAccumulator;
        static readonly object s_Lock = new object();
        public static int MainThreadId = Thread.CurrentThread.ManagedThreadId;

        /// <summary>Called when a scene has been built (the player logs it).</summary>
        public static event Action<string> SceneLoaded;

        internal static void Register(GameObject go) { lock (s_Lock) s_Objects.Add(go); }
        internal static IEnumerable<GameObject> LiveObjects()
        {
            lock (s_Lock) return s_Objects.Where(g => !g.m_Destroyed && !g.m_IsAsset).ToArray();
        }
        public static IEnumerable<GameObject> Roots()
        {
            return LiveObjects().Where(g => g.transform.parent == null);
        }

        // ---------- reflection calls ----------
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Methods(Type t, string name)
        {
            lock (s_Methods)
            {
                if (!s_Methods.TryGetValue((t, name), out MethodInfo[] m))
                {
                    List<MethodInfo> list = new List<MethodInfo>();
                    for (Type k = t; k != null && k != typeof(object); k = k.BaseType)
                        list.AddRange(k.GetMethods(All | BindingFlags.DeclaredOnly).Where(x => x.Name == name && x.GetParameters().Length <= 1));
                    m = s_Methods[(t, name)] = list.ToArray();
                }
                return m;
            }
        }

        /// <summary>Calls a method by name as SendMessage does; exceptions are logged as Unity logs them.</summary>
        internal static object CallMethod(object target, string name, object value, bool catchErrors)
        {
            MethodInfo[] ms = Methods(target.GetType(), name);
            if (ms.Length == 0) return null;
            MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == (value == null ? 0 : 1)) ?? ms[0];
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            if (!catchErrors) return m.Invoke(target, args);
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        static void Message(Component c, string name) { CallMethod(c, name, null, true); }

        // ---------- lifecycle ----------
        internal static void Awaken(Component c)
        {
            if (s_DeferredAwake != null) { s_DeferredAwake.Add(c); return; }
            if (c.m_Destroyed || !c.gameObject.activeInHierarchy) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) { if (c is Behaviour b0 && b0.enabled) Message(c, "OnEnable"); return; }
            if (!mb.m_Awoken) { mb.m_Awoken = true; Message(c, "Awake"); }
            if (mb.enabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) Message(c, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool now)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed) continue;
                if (now) Awaken(c);
                else
                {
                    if (c is MonoBehaviour mb)
                    {
                        foreach (Coroutine co in mb.m_Coroutines) co.m_Done = true;
                        if (mb.m_Awoken && mb.enabled) Message(c, "OnDisable");
                    }
                    else if (c is Behaviour b && b.enabled) Message(c, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) ActiveChanged(child.gameObject, now);
        }

        internal static void EnabledChanged(Behaviour b, bool now)
        {
            if (now) Awaken(b);
            else if (!(b is MonoBehaviour mb) || mb.m_Awoken) Message(b, "OnDisable");
        }

        /// <summary>Builds objects without waking them, then wakes those that are active, as a scene load does.</summary>
        internal static T Deferred<T>(Func<T> build)
        {
            List<Component> outer = s_DeferredAwake;
            List<Component> mine = new List<Component>();
            s_DeferredAwake = mine;
            T result;
            try { result = build(); }
            finally { s_DeferredAwake = outer; }
            foreach (Component c in mine) Awaken(c);
            return result;
        }

        // ---------- destroy ----------
        internal static void ScheduleDestroy(Object obj, float t)
        {
            lock (s_PendingDestroy) s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            // Unity refuses to destroy a Transform component on its own and logs an error, whereas
            // this stub destroys the Transform's whole GameObject and its children.
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform tr) DestroyGameObject(tr.gameObject);
            else if (obj is Component c) DestroyComponent(c, true);
            else obj.m_Destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroyed) return;
            bool active = go.activeInHierarchy;
            foreach (Transform child in go.transform.m_Children.ToArray()) DestroyGameObject(child.gameObject);
            foreach (Component c in go.m_Components.ToArray())
            {
                if (active && c is MonoBehaviour mb && mb.m_Awoken && mb.enabled) Message(c, "OnDisable");
                DestroyComponent(c, false);
            }
            if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
            go.m_Destroyed = true;
            lock (s_Lock) s_Objects.Remove(go);
        }

        static void DestroyComponent(Component c, bool alone)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour mb)
            {
                foreach (Coroutine co in mb.m_Coroutines) co.m_Done = true;
                mb.m_Invokes.Clear();
                if (alone && mb.m_Awoken && mb.enabled && mb.gameObject.activeInHierarchy) Message(c, "OnDisable");
                if (mb.m_Awoken) Message(c, "OnDestroy");
            }
            c.m_Destroyed = true;
            if (alone) c.gameObject.m_Components.Remove(c);
        }

        // ---------- coroutines ----------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            Coroutine co = new Coroutine { m_Routine = routine, m_Owner = owner, m_Method = method };
            if (routine == null) { co.m_Done = true; return co; }
            co.m_Stack.Push(routine);
            owner.m_Coroutines.Add(co);
            Step(co);
            return co;
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.m_Wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w == null) return true;
            if (w is WaitForSeconds ws) return Time.time >= ws.m_Until;
            if (w is Coroutine inner) return inner.m_Done;
            if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
            if (w is AsyncOperation ao) return ao.isDone;
            return true;
        }

        static void Step(Coroutine co)
        {
            while (!co.m_Done && co.m_Stack.Count > 0)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.m_Done = true; return; }
                if (!more) { co.m_Stack.Pop(); continue; }
                object cur = top.Current;
                if (cur is IEnumerator nested) { co.m_Stack.Push(nested); continue; }
                if (cur is WaitForSeconds ws) ws.m_Until = Time.time + ws.m_Seconds;
                co.m_Wait = cur;
                return;
            }
            co.m_Done = true;
        }

        static void RunCoroutines(MonoBehaviour[] all, bool endOfFrame)
        {
            foreach (MonoBehaviour mb in all)
            {
                if (mb.m_Coroutines.Count == 0) continue;
                foreach (Coroutine co in mb.m_Coroutines.ToArray())
                    if (!co.m_Done && Ready(co, endOfFrame)) Step(co);
                mb.m_Coroutines.RemoveAll(c => c.m_Done);
            }
        }

        // ---------- frame ----------
        static MonoBehaviour[] Behaviours()
        {
            return LiveObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).Where(b => !b.m_Destroyed).ToArray();
        }

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            MonoBehaviour[] all = Behaviours();
            foreach (MonoBehaviour mb in all)
                if (!mb.m_Started && mb.m_Awoken && mb.isActiveAndEnabled && !mb.m_Destroyed) { mb.m_Started = true; Message(mb, "Start"); }

            s_FixedAccumulator += deltaTime;
            // Unity limits how many fixed steps one frame can run through Time.maximumDeltaTime,
            // whereas this loop has no such cap, so a long deltaTime runs FixedUpdate as many
            // times as fixedDeltaTime fits into it.
            while (s_FixedAccumulator >= Time.fixedDeltaTime)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                foreach (MonoBehaviour mb in Behaviours()) if (mb.m_Started && mb.isActiveAndEnabled) Message(mb, "FixedUpdate");
            }
            foreach (MonoBehaviour mb in Behaviours()) if (mb.m_Started && mb.isActiveAndEnabled) Message(mb, "Update");

            foreach (GameObject go in LiveObjects())
                foreach (MonoBehaviour mb in go.m_Components.OfType<MonoBehaviour>().ToArray())
                {
                    foreach (InvokeEntry e in mb.m_Invokes.ToArray())
                    {
                        if (mb.m_Destroyed || Time.time < e.at || !mb.m_Invokes.Contains(e)) continue;
                        if (e.repeat >= 0) e.at = Time.time + Math.Max(e.repeat, 0.0001f); else mb.m_Invokes.Remove(e);
                        CallMethod(mb, e.method, null, true);
                    }
                }

            RunCoroutines(Behaviours(), false);
            foreach (MonoBehaviour mb in Behaviours()) if (mb.m_Started && mb.isActiveAndEnabled) Message(mb, "LateUpdate");
            RunCoroutines(Behaviours(), true);
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            KeyValuePair<Object, float>[] due;
            lock (s_PendingDestroy)
            {
                due = s_PendingDestroy.Where(p => p.Value <= Time.time).ToArray();
                foreach (var p in due) s_PendingDestroy.Remove(p);
            }
            foreach (var p in due) DestroyNow(p.Key);

            if (s_PendingLevel != null)
            {
                string level = s_PendingLevel;
                s_PendingLevel = null;
                LoadSceneNow(level);
            }
        }

        // ---------- scenes ----------
        internal static void RequestLoad(string level) { s_PendingLevel = level; }

        /// <summary>Destroys what is not kept and builds the scene from the table.</summary>
        public static void LoadSceneNow(string level)
        {
            foreach (GameObject root in Roots().ToArray())
                if (!root.m_DontDestroy) DestroyGameObject(root);
            Application.s_LoadedLevel = level;
            Deferred(() => { SceneTable.Build(level, false); return 0; });
            Debug.Log("[UnityPlayer] scene loaded: " + level);
            SceneLoaded?.Invoke(level);
        }

        /// <summary>Forgets every object and pending call: a fresh player (tests start from here).</summary>
        public static void Reset()
        {
            foreach (GameObject root in Roots().ToArray()) DestroyGameObject(root);
            lock (s_Lock) s_Objects.Clear();
            lock (s_PendingDestroy) s_PendingDestroy.Clear();
            s_PendingLevel = null;
            Application.s_LoadedLevel = "";
            Application.isQuitting = false;
            SceneTable.ClearCache();
        }

        internal static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            if (slash < 0 || name.StartsWith("/"))
            {
                string first = slash < 0 ? path : path.Substring(0, slash);
                IEnumerable<GameObject> pool = name.StartsWith("/") ? Roots() : LiveObjects();
                foreach (GameObject go in pool.ToArray())
                {
                    if (go.name != first || !go.activeInHierarchy) continue;
                    if (slash < 0) return go;
                    Transform t = go.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject root in Roots().ToArray())
            {
                if (!root.activeInHierarchy) continue;
                Transform t = root.name == path.Substring(0, slash) ? root.transform.Find(path.Substring(slash + 1)) : null;
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            // a path below any object, as the scripts use it for children of nested objects
            foreach (GameObject go in LiveObjects().ToArray())
            {
                if (go.name != path.Substring(0, slash) || !go.activeInHierarchy) continue;
                Transform t = go.transform.Find(path.Substring(slash + 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        // ---------- instantiate ----------
        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            // Instantiate of an Object that is neither a GameObject nor a Component gives back the
            // same instance here, unlike Unity, which returns a new copy of it.
            if (src == null) return original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Deferred(() =>
            {
                GameObject c = CloneHierarchy(src, map);
                c.name = src.name + "(Clone)";
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                if (parent != null) c.transform.SetParent(parent, false);
                foreach (var pair in map) if (pair.Value is GameObject g) MarkLive(g);
                foreach (var pair in map) if (pair.Value is Component comp && !(comp is Transform)) s_DeferredAwake.Add(comp);
                return c;
            });
            return original is GameObject ? copy : map[original];
        }

        static void MarkLive(GameObject g) { g.m_IsAsset = g.transform.parent != null && g.transform.parent.gameObject.m_IsAsset; }

        static GameObject CloneHierarchy(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name, true);
            dst.m_IsAsset = true; // not live until the whole copy is made
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.tag = src.tag; dst.layer = src.layer;
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localScale = src.transform.localScale;
            dst.transform.localRotation = src.transform.localRotation;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = dst;
                dst.m_Components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.m_Children)
            {
                GameObject cc = CloneHierarchy(child.gameObject, map);
                cc.transform.m_Parent = dst.transform;
                dst.transform.m_Children.Add(cc.transform);
            }
            return dst;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            for (Type k = t; k != null && k != typeof(Component); k = k.BaseType)
                foreach (FieldInfo f in k.GetFields(All | BindingFlags.DeclaredOnly))
                {
                    if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
                }
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
            {
                Array n = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) n.SetValue(Remap(arr.GetValue(i), map), i);
                return n;
            }
            if (v is Array a2) return a2.Clone();
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) n.Add(Remap(e, map));
                return n;
            }
            // Any other reference, such as an instance of a plain serializable class or a
            // Dictionary, is shared between original and clone here, whereas Unity gives a
            // serializable class instance its own copy and leaves fields it cannot serialize at
            // their defaults.
            return v;
        }
    }
}
