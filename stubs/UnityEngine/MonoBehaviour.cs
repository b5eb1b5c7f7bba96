// Stand-in for the Unity engine (UnityEngine.MonoBehaviour): headless; messages are found by name (PlayerLoop),
// coroutines run in Coroutine, delayed calls here.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> m_Routines;

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = PlayerLoop.Method(GetType(), methodName, value == null ? 0 : 1) ?? PlayerLoop.Method(GetType(), methodName, value == null ? 1 : 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            if (!Coroutine.CanStart(this)) return null;
            var routine = PlayerLoop.Call(this, m, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
            return routine == null ? null : Coroutine.Start(this, routine, methodName);
        }

        // Stops the coroutines started with this method name (by the string form), as Unity does.
        public void StopCoroutine(string methodName)
        {
            if (m_Routines == null) return;
            foreach (Coroutine c in m_Routines.ToArray())
                if (c.m_Name == methodName) c.Stop();
        }

        public void StopAllCoroutines()
        {
            if (m_Routines == null) return;
            foreach (Coroutine c in m_Routines.ToArray()) c.Stop();
        }

        // Delayed calls run on scaled time after the frame's coroutines; like Unity's they go on while the object is
        // inactive or the script disabled, and end when it is destroyed.
        sealed class Delayed
        {
            public MonoBehaviour Owner;
            public string Name;
            public double Due;
            public bool Dead;
        }

        static readonly List<Delayed> s_Delayed = new List<Delayed>();

        public void Invoke(string methodName, float time) { AddDelayed(methodName, time); }

        void AddDelayed(string methodName, float time)
        {
            if (PlayerLoop.Method(GetType(), methodName, 0) == null)
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            s_Delayed.Add(new Delayed { Owner = this, Name = methodName, Due = Time.s_Time + time });
        }

        public void CancelInvoke()
        {
            foreach (Delayed d in s_Delayed) if (ReferenceEquals(d.Owner, this)) d.Dead = true;
        }

        public void CancelInvoke(string methodName)
        {
            foreach (Delayed d in s_Delayed) if (ReferenceEquals(d.Owner, this) && d.Name == methodName) d.Dead = true;
        }

        public bool IsInvoking(string methodName)
        {
            foreach (Delayed d in s_Delayed) if (!d.Dead && ReferenceEquals(d.Owner, this) && d.Name == methodName) return true;
            return false;
        }

        internal static void RunDelayed()
        {
            if (s_Delayed.Count == 0) return;
            foreach (Delayed d in s_Delayed.ToArray())
            {
                if (d.Dead) continue;
                if (d.Owner.m_Destroyed) { d.Dead = true; continue; }
                if (Time.s_Time + 1e-5 < d.Due) continue;
                d.Dead = true;
                PlayerLoop.Call(d.Owner, PlayerLoop.Method(d.Owner.GetType(), d.Name, 0));
            }
            s_Delayed.RemoveAll(d => d.Dead);
        }

        internal static void ClearDelayed() { s_Delayed.Clear(); }
    }
}
