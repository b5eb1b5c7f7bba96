// Stand-in for the Unity engine (UnityEngine.GameObject): headless, written from the project's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>(4);
        internal Transform m_Transform;
        // m_Scene: part of the scene (gets messages), not an asset; m_ActiveH: cached activeInHierarchy;
        // m_Listed: in PlayerLoop's object list; m_Dying: being destroyed.
        internal bool m_ActiveSelf = true, m_ActiveH, m_Scene, m_Listed, m_Dying, m_DontDestroy;
        string m_Tag = "Untagged";

        public GameObject(string name) : this(name, typeof(Transform), true) { }

        public GameObject(string name, params Type[] components) : this(name, typeof(Transform), true)
        {
            foreach (Type t in components) AddComponent(t);
        }

        // A scene object (active, in the object list), or a dormant one (an asset or a clone being built).
        internal GameObject(string name, Type transformType, bool scene)
        {
            this.name = name;
            m_Transform = (Transform)Serializer.Create(transformType);
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            PlayerLoop.Track(m_Transform);
            if (scene) PlayerLoop.Enter(this);
        }

        // As in Unity, a destroyed object's members throw.
        public Transform transform => m_Destroyed ? throw new NullReferenceException("The GameObject '" + name + "' has been destroyed but you are still trying to access it.") : m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted here and null becomes "Untagged", whereas Unity throws when a tag
        /// is not defined in the project's tag list.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
        /// <summary>
        /// Any int is stored here, while Unity rejects a layer outside 0 to 31 with an error.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveH && !m_Destroyed;

        public bool CompareTag(string tag) { return m_Tag == tag; }

        public void SetActive(bool value)
        {
            // On a destroyed object this still records the flag and returns quietly, whereas Unity
            // throws a MissingReferenceException when a destroyed GameObject is used.
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            if (!m_Destroyed) PlayerLoop.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
                return m_Transform.GetType() == type ? m_Transform : m_Transform.ReplaceWith(type);
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (need != null && !need.IsAbstract && GetComponent(need) == null) AddComponent(need);
            var c = (Component)Serializer.Create(type);
            c.m_GameObject = this;
            m_Components.Add(c);
            PlayerLoop.Track(c);
            PlayerLoop.SyncComponent(c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }

        public T GetComponent<T>() { return GetComponent(typeof(T)) is T t ? t : default(T); }

        public Component[] GetComponents(Type type)
        {
            var list = new List<Component>();
            Collect(this, type, false, false, list);
            return list.ToArray();
        }

        public T[] GetComponents<T>() { return Cast<T>(GetComponents(typeof(T))); }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            if (!includeInactive && !m_ActiveH) return null;
            Component c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform child in m_Transform.m_Children)
                if ((c = child.m_GameObject.GetComponentInChildren(type, includeInactive)) != null) return c;
            return null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentInChildren(typeof(T), includeInactive) is T t ? t : default(T);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var list = new List<Component>();
            Collect(this, type, includeInactive, true, list);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive));
        }

        public Component GetComponentInParent(Type type, bool includeInactive = false)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!includeInactive && !t.m_GameObject.m_ActiveH) continue;
                Component c = t.m_GameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            return GetComponentInParent(typeof(T), includeInactive) is T t ? t : default(T);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<Component>();
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
                if (includeInactive || t.m_GameObject.m_ActiveH) Collect(t.m_GameObject, typeof(T), true, false, list);
            return Cast<T>(list.ToArray());
        }

        static void Collect(GameObject g, Type type, bool includeInactive, bool deep, List<Component> into)
        {
            if (deep && !includeInactive && !g.m_ActiveH) return;
            foreach (Component c in g.m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed) into.Add(c);
            if (deep)
                foreach (Transform child in g.m_Transform.m_Children) Collect(child.m_GameObject, type, includeInactive, true, into);
        }

        static T[] Cast<T>(Component[] cs)
        {
            var r = new T[cs.Length];
            for (int i = 0; i < cs.Length; i++) r[i] = (T)(object)cs[i];
            return r;
        }

        // Calls the method on every component of this (active) object that has it, enabled or not, as Unity does.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (m_Destroyed || !m_ActiveH) return;
            bool received = false;
            foreach (Component c in m_Components.ToArray())
                if (!c.m_Destroyed && PlayerLoop.Send(c, methodName, value)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
