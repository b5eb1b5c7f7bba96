// Stand-in for the Unity engine's player loop: headless frames driven by the host and tests, the scene's object
// list, and the script messages (found by name, cached per type), in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public static float FrameStep = 0.02f;

        // Raised once a frame after the Update()s, coroutines and Invokes (tweens use it).
        public static event Action Updating;

        // Raised by ResetWorld.
        public static event Action WorldReset;

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<GameObject> s_Assets = new List<GameObject>();
        static readonly List<Component> s_Live = new List<Component>();
        static List<Component> s_StartQueue = new List<Component>();
        static readonly List<KeyValuePair<Object, double>> s_Destroy = new List<KeyValuePair<Object, double>>();
        static double s_FixedAcc;
        // Every component made, by its exact type, in creation order (for FindObjectsOfType).
        static readonly Dictionary<Type, List<Component>> s_ByType = new Dictionary<Type, List<Component>>();
        static readonly Dictionary<Type, List<Component>[]> s_Matching = new Dictionary<Type, List<Component>[]>();
        static long s_Serial;

        // An asset root: not in the scene, its components never get messages; objects parented under it are assets too.
        public static GameObject NewPrefab(string name)
        {
            var g = new GameObject(name, typeof(Transform), false);
            g.m_ActiveH = true;
            s_Assets.Add(g);
            return g;
        }

        public static void Run(float seconds)
        {
            double end = Time.s_Unscaled + seconds - 1e-4;
            while (Time.s_Unscaled < end) Step(FrameStep);
        }

        public static void Step(float dt)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.s_Time += Time.deltaTime;
            Time.s_Unscaled += dt;

            RunStarts();
            float fdt = Time.fixedDeltaTime;
            s_FixedAcc += Time.deltaTime;
            // No cap on catch-up is applied, so a long frame runs as many fixed steps as the
            // accumulated time needs, while Unity limits the time caught up per frame to
            // Time.maximumDeltaTime.
            while (fdt > 0f && s_FixedAcc >= fdt - 1e-6)
            {
                s_FixedAcc -= fdt;
                float frameDelta = Time.deltaTime;
                Time.deltaTime = fdt;
                Each(0);
                Coroutine.RunFixed();
                try { Physics2D.Simulate(fdt); }
                catch (Exception e) { Report("Physics2D.Simulate", e); }
                Time.deltaTime = frameDelta;
            }
            RunStarts();
            Each(1);
            Coroutine.RunFrame();
            MonoBehaviour.RunDelayed();
            Raise(Updating, "PlayerLoop.Updating");
            Each(2);
            Coroutine.RunEndOfFrame();
            RunDestroys();
            if (SceneManager.LoadPending()) RunDestroys();
            s_Objects.RemoveAll(g =>
            {
                if (g.m_Scene && !g.m_Destroyed) return false;
                g.m_Listed = false;
                return true;
            });
            s_Live.RemoveAll(c => c.m_Destroyed);
        }

        // Destroys every object (kept ones and assets too) without messages, clears the frame state and Time.
        public static void ResetWorld()
        {
            foreach (GameObject g in s_Objects) Kill(g, false);
            foreach (GameObject g in s_Assets) Kill(g, true);
            s_Objects.Clear();
            s_Assets.Clear();
            s_Live.Clear();
            s_ByType.Clear();
            s_Matching.Clear();
            s_StartQueue.Clear();
            s_Destroy.Clear();
            s_FixedAcc = 0;
            Coroutine.Clear();
            MonoBehaviour.ClearDelayed();
            SceneManager.Clear();
            Resources.Clear();
            Time.Reset();
            Raise(WorldReset, "PlayerLoop.WorldReset");
        }

        static void Kill(GameObject g, bool deep)
        {
            g.m_Destroyed = true;
            g.m_Listed = false;
            foreach (Component c in g.m_Components) c.m_Destroyed = true;
            if (deep) foreach (Transform t in g.m_Transform.m_Children) Kill(t.m_GameObject, true);
        }

        static void Raise(Action handlers, string label)
        {
            if (handlers == null) return;
            foreach (Action a in handlers.GetInvocationList())
            {
                try { a(); }
                catch (Exception e) { Report(label, e); }
            }
        }

        internal static void Report(string where, Exception e) { Console.Error.WriteLine("Exception in " + where + ": " + e); }

        internal static void Track(Component c)
        {
            c.m_Serial = ++s_Serial;
            List<Component> list;
            if (!s_ByType.TryGetValue(c.GetType(), out list))
            {
                s_ByType[c.GetType()] = list = new List<Component>();
                s_Matching.Clear();
            }
            list.Add(c);
        }

        // Components of that type (or derived) on active scene objects, enabled if Behaviours, in creation order.
        internal static List<Component> Active(Type type)
        {
            List<Component>[] lists;
            if (!s_Matching.TryGetValue(type, out lists))
            {
                var found = new List<List<Component>>();
                foreach (var kv in s_ByType) if (type.IsAssignableFrom(kv.Key)) found.Add(kv.Value);
                s_Matching[type] = lists = found.ToArray();
            }
            var result = new List<Component>();
            foreach (List<Component> list in lists)
            {
                bool dead = false;
                foreach (Component c in list)
                {
                    GameObject g = c.m_GameObject;
                    if (c.m_Destroyed) dead = true;
                    else if (g.m_Scene && g.m_ActiveH && !g.m_Destroyed && c.IsOn) result.Add(c);
                }
                if (dead) list.RemoveAll(c => c.m_Destroyed);
            }
            if (lists.Length > 1) result.Sort((a, b) => a.m_Serial.CompareTo(b.m_Serial));
            return result;
        }

        // ---- messages ----

        internal sealed class Messages
        {
            internal MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy;
            internal bool Ticks;
        }

        static readonly Dictionary<Type, Messages> s_Tables = new Dictionary<Type, Messages>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static Messages Table(Type t)
        {
            Messages m;
            if (s_Tables.TryGetValue(t, out m)) return m;
            m = new Messages
            {
                Awake = Method(t, "Awake", 0), OnEnable = Method(t, "OnEnable", 0), Start = Method(t, "Start", 0),
                FixedUpdate = Method(t, "FixedUpdate", 0), Update = Method(t, "Update", 0), LateUpdate = Method(t, "LateUpdate", 0),
                OnDisable = Method(t, "OnDisable", 0), OnDestroy = Method(t, "OnDestroy", 0),
            };
            m.Ticks = m.FixedUpdate != null || m.Update != null || m.LateUpdate != null;
            return s_Tables[t] = m;
        }

        // An instance method of that name and parameter count, of any access, declared by the script's class or its
        // bases (the engine's own base classes excluded).
        internal static MethodInfo Method(Type type, string name, int argc)
        {
            MethodInfo found;
            if (s_Methods.TryGetValue((type, name, argc), out found)) return found;
            for (Type b = type; found == null && b != null && b != typeof(MonoBehaviour) && b != typeof(Behaviour) && b != typeof(Component) && b != typeof(Object); b = b.BaseType)
                foreach (MethodInfo m in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc) { found = m; break; }
            return s_Methods[(type, name, argc)] = found;
        }

        // SendMessage to one component: the one-parameter method when a value is given, else the parameterless one.
        internal static bool Send(Component c, string name, object value)
        {
            Type t = c.GetType();
            MethodInfo one = Method(t, name, 1), none = Method(t, name, 0);
            if (one != null && (value != null || none == null)) Call(c, one, new[] { value });
            else if (none != null) Call(c, none);
            else return false;
            return true;
        }

        // Exceptions thrown by a script are printed and the frame goes on, as Unity logs them.
        internal static object Call(object target, MethodInfo m, object[] args = null)
        {
            if (m == null) return null;
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e)
            {
                Report(target.GetType().Name + "." + m.Name, e);
                return null;
            }
        }

        static readonly string[] s_TickNames = { "FixedUpdate", "Update", "LateUpdate" };

        // FixedUpdate (0), Update (1) or LateUpdate (2) of every started, enabled and active component, through
        // delegates bound once per component.
        static void Each(int which)
        {
            if (s_Live.Count == 0) return;
            foreach (Component c in s_Live.ToArray())
            {
                if (!c.m_OnEnabled || !c.m_Started || c.m_Destroyed) continue;
                if (c.m_Ticks == null)
                {
                    Messages m = c.Messages;
                    c.m_Ticks = new[] { Bind(c, m.FixedUpdate), Bind(c, m.Update), Bind(c, m.LateUpdate) };
                }
                Action tick = c.m_Ticks[which];
                if (tick == null) continue;
                try { tick(); }
                catch (Exception e) { Report(c.GetType().Name + "." + s_TickNames[which], e); }
            }
        }

        static Action Bind(Component c, MethodInfo m)
        {
            if (m == null) return null;
            return (Action)Delegate.CreateDelegate(typeof(Action), c, m, false) ?? (() => m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null));
        }

        static void RunStarts()
        {
            if (s_StartQueue.Count == 0) return;
            List<Component> queue = s_StartQueue;
            s_StartQueue = new List<Component>();
            foreach (Component c in queue)
            {
                c.m_Queued = false;
                if (c.m_Destroyed || c.m_Started || !c.m_OnEnabled) continue;
                c.m_Started = true;
                MethodInfo start = c.Messages.Start;
                if (start != null && Call(c, start) is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
        }

        // ---- activation ----

        // Brings a new object (or a finished clone) into the scene, or into the asset it was parented under.
        internal static void Enter(GameObject g)
        {
            Transform p = g.m_Transform.m_Parent;
            var changed = new List<GameObject>();
            Mark(g, p is null || p.m_GameObject.m_Scene, p is null || p.m_GameObject.m_ActiveH, true, changed);
            foreach (GameObject c in changed) SyncObject(c);
        }

        // After SetActive or SetParent: recomputes activeInHierarchy (and asset-ness) below g and sends
        // Awake/OnEnable/OnDisable where they changed.
        internal static void Refresh(GameObject g)
        {
            Transform p = g.m_Transform.m_Parent;
            var changed = new List<GameObject>();
            Mark(g, p is null ? g.m_Scene : p.m_GameObject.m_Scene, p is null || p.m_GameObject.m_ActiveH, false, changed);
            foreach (GameObject c in changed) SyncObject(c);
        }

        static void Mark(GameObject g, bool scene, bool parentActive, bool force, List<GameObject> changed)
        {
            bool active = g.m_ActiveSelf && parentActive;
            if (!force && active == g.m_ActiveH && scene == g.m_Scene) return;
            g.m_ActiveH = active;
            g.m_Scene = scene;
            if (scene && !g.m_Listed)
            {
                g.m_Listed = true;
                s_Objects.Add(g);
            }
            changed.Add(g);
            foreach (Transform t in g.m_Transform.m_Children) Mark(t.m_GameObject, scene, active, force, changed);
        }

        static void SyncObject(GameObject g)
        {
            for (int i = 0; i < g.m_Components.Count; i++) SyncComponent(g.m_Components[i]);
        }

        // Makes one component's message state follow its object: Awake the first time the object is active in the
        // scene, OnEnable/OnDisable as (active and enabled) changes, coroutines stopped when the object goes inactive.
        internal static void SyncComponent(Component c)
        {
            GameObject g = c.m_GameObject;
            if (g is null || c.m_Destroyed) return;
            Messages m = c.Messages;
            bool live = g.m_Scene && g.m_ActiveH && !g.m_Dying;
            if (live && !c.m_Awoken)
            {
                c.m_Awoken = true;
                if (m.Ticks) s_Live.Add(c);
                Call(c, m.Awake);
                live = g.m_Scene && g.m_ActiveH && !g.m_Dying && !c.m_Destroyed;
            }
            bool want = live && c.IsOn;
            if (want && !c.m_OnEnabled)
            {
                c.m_OnEnabled = true;
                if (m.Start == null && !m.Ticks) c.m_Started = true;
                else if (!c.m_Started && !c.m_Queued)
                {
                    c.m_Queued = true;
                    s_StartQueue.Add(c);
                }
                Call(c, m.OnEnable);
            }
            else if (!want && c.m_OnEnabled)
            {
                c.m_OnEnabled = false;
                Call(c, m.OnDisable);
            }
            if (!live && c is MonoBehaviour mb && mb.m_Routines != null && mb.m_Routines.Count > 0) mb.StopAllCoroutines();
        }

        // ---- destruction and scene unload ----

        internal static void QueueDestroy(Object o, float delay)
        {
            s_Destroy.Add(new KeyValuePair<Object, double>(o, Time.s_Time + delay));
        }

        static void RunDestroys()
        {
            for (int pass = 0; pass < 8 && s_Destroy.Count > 0; pass++)
            {
                var queued = s_Destroy.ToArray();
                s_Destroy.Clear();
                bool any = false;
                foreach (var kv in queued)
                {
                    if (kv.Value > Time.s_Time + 1e-5) { s_Destroy.Add(kv); continue; }
                    any = true;
                    DestroyNow(kv.Key);
                }
                if (!any) break;
            }
        }

        static void DestroyNow(Object o)
        {
            if (o is null || o.m_Destroyed) return;
            if (o is GameObject g) DestroyTree(g);
            else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
            else if (o is Component c)
            {
                Messages m = c.Messages;
                if (c.m_OnEnabled)
                {
                    c.m_OnEnabled = false;
                    Call(c, m.OnDisable);
                }
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                if (c.m_Awoken) Call(c, m.OnDestroy);
                c.m_GameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else o.m_Destroyed = true;
        }

        // OnDisable on the enabled parts, OnDestroy on the awoken ones, then the whole hierarchy is gone.
        static void DestroyTree(GameObject root)
        {
            var all = new List<GameObject>();
            Gather(root, all);
            foreach (GameObject g in all) g.m_Dying = true;
            foreach (GameObject g in all) SyncObject(g);
            foreach (GameObject g in all)
                for (int i = 0; i < g.m_Components.Count; i++)
                {
                    Component c = g.m_Components[i];
                    if (c.m_Awoken && !c.m_Destroyed) Call(c, c.Messages.OnDestroy);
                }
            root.m_Transform.Attach(null, -1);
            foreach (GameObject g in all)
            {
                g.m_Destroyed = true;
                foreach (Component c in g.m_Components) c.m_Destroyed = true;
            }
        }

        static void Gather(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (Transform t in g.m_Transform.m_Children) Gather(t.m_GameObject, into);
        }

        // Scene load: every root not kept by DontDestroyOnLoad is destroyed (with messages).
        internal static void UnloadScene()
        {
            foreach (GameObject g in s_Objects.ToArray())
                if (g.m_Scene && !g.m_Destroyed && g.m_Transform.m_Parent is null && !g.m_DontDestroy) DestroyNow(g);
        }
    }
}
