// Stand-in for the Unity engine (UnityEngine.Component, UnityEngine.Behaviour): headless, written from the project's calls.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        // Message state kept by PlayerLoop: Awake called, OnEnable delivered (and no OnDisable since), Start called,
        // waiting in the Start queue.
        internal bool m_Awoken, m_OnEnabled, m_Started, m_Queued;
        internal long m_Serial;
        internal Action[] m_Ticks;
        PlayerLoop.Messages m_Messages;

        internal PlayerLoop.Messages Messages => m_Messages ?? (m_Messages = PlayerLoop.Table(GetType()));
        internal virtual bool IsOn => true;

        public GameObject gameObject => m_GameObject;
        /// <summary>
        /// This returns the stored Transform, or null with no GameObject, without any check for
        /// destruction. In Unity, reading transform on a destroyed component throws.
        /// </summary>
        public Transform transform => m_GameObject?.m_Transform;

        public override string name
        {
            get { return m_GameObject is null ? base.name : m_GameObject.name; }
            set { if (m_GameObject is null) base.name = value; else m_GameObject.name = value; }
        }

        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

        public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>(bool includeInactive = false) { return m_GameObject.GetComponentInParent<T>(includeInactive); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInParent<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        internal override bool IsOn => m_Enabled;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                PlayerLoop.SyncComponent(this);
            }
        }

        public bool isActiveAndEnabled => m_Enabled && m_GameObject != null && m_GameObject.m_Scene && m_GameObject.activeInHierarchy;
    }
}
