// Stand-in for the Unity engine (Coroutine and the yield instructions): headless, resumed by PlayerLoop.Step.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
    }

    // A running coroutine. Waits: null and WaitForSeconds(scaled)/WaitForSecondsRealtime resume in a later frame
    // after Update; WaitUntil is tested when yielded, then once a frame; WaitForFixedUpdate after the next
    // FixedUpdates; WaitForEndOfFrame after LateUpdate.
    public sealed class Coroutine : YieldInstruction
    {
        enum Wait { Frame, Seconds, Realtime, Until, EndOfFrame, Fixed }

        static readonly List<Coroutine> s_All = new List<Coroutine>();
        static long s_Pass;

        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_Name;
        bool m_Done;
        Wait m_Wait;
        double m_Due;
        int m_Frame;
        long m_Pass;
        Func<bool> m_Until;

        Coroutine() { }

        internal static bool CanStart(MonoBehaviour owner)
        {
            GameObject g = owner.m_GameObject;
            if (g != null && g.m_Scene && g.m_ActiveH && !g.m_Dying && !owner.m_Destroyed) return true;
            Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
            return false;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null || !CanStart(owner)) return null;
            var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_Name = name };
            (owner.m_Routines ?? (owner.m_Routines = new List<Coroutine>())).Add(c);
            s_All.Add(c);
            c.Advance();
            return c;
        }

        internal void Stop()
        {
            m_Done = true;
            m_Owner.m_Routines?.Remove(this);
        }

        void Advance()
        {
            while (!m_Done)
            {
                bool more;
                try { more = m_Routine.MoveNext(); }
                catch (Exception e)
                {
                    PlayerLoop.Report(m_Owner.GetType().Name + "." + Label(), e);
                    more = false;
                }
                if (m_Done) return;
                if (!more)
                {
                    Stop();
                    return;
                }
                m_Frame = Time.frameCount;
                m_Pass = s_Pass;
                switch (m_Routine.Current)
                {
                    case WaitForSeconds w: m_Wait = Wait.Seconds; m_Due = Time.s_Time + w.m_Seconds; return;
                    case WaitForSecondsRealtime w: m_Wait = Wait.Realtime; m_Due = Time.s_Unscaled + w.waitTime; return;
                    case WaitForEndOfFrame _: m_Wait = Wait.EndOfFrame; return;
                    case WaitForFixedUpdate _: m_Wait = Wait.Fixed; return;
                    case WaitUntil w:
                        m_Wait = Wait.Until;
                        m_Until = w.m_Predicate;
                        if (Test()) continue;
                        return;
                    // A yielded Coroutine also falls to this case, so the caller resumes in the
                    // next frame without waiting for it. In Unity, yielding a Coroutine waits
                    // until that coroutine has finished.
                    default: m_Wait = Wait.Frame; return;
                }
            }
        }

        bool Test()
        {
            try { return m_Until(); }
            catch (Exception e)
            {
                PlayerLoop.Report(m_Owner.GetType().Name + "." + Label() + " (WaitUntil)", e);
                Stop();
                return false;
            }
        }

        // The method name, from the compiler's iterator class name "<Name>d__N".
        string Label()
        {
            if (m_Name != null) return m_Name;
            string n = m_Routine.GetType().Name;
            int a = n.IndexOf('<'), b = n.IndexOf('>');
            return a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n;
        }

        // After Update: null, seconds, realtime and WaitUntil.
        internal static void RunFrame()
        {
            s_Pass++;
            int frame = Time.frameCount;
            foreach (Coroutine c in s_All.ToArray())
            {
                if (c.m_Done) continue;
                if (c.m_Owner.m_Destroyed) { c.Stop(); continue; }
                bool go;
                switch (c.m_Wait)
                {
                    case Wait.Frame: go = c.m_Frame < frame; break;
                    case Wait.Seconds: go = c.m_Frame < frame && Time.s_Time + 1e-5 >= c.m_Due; break;
                    case Wait.Realtime: go = c.m_Frame < frame && Time.s_Unscaled + 1e-5 >= c.m_Due; break;
                    case Wait.Until: go = c.m_Frame < frame && c.Test(); break;
                    default: go = false; break;
                }
                if (go) c.Advance();
            }
            s_All.RemoveAll(c => c.m_Done);
        }

        internal static void RunFixed() { Run(Wait.Fixed); }

        internal static void RunEndOfFrame() { Run(Wait.EndOfFrame); }

        static void Run(Wait wait)
        {
            s_Pass++;
            foreach (Coroutine c in s_All.ToArray())
                if (!c.m_Done && c.m_Wait == wait && c.m_Pass < s_Pass && !c.m_Owner.m_Destroyed) c.Advance();
        }

        internal static void Clear() { s_All.Clear(); }
    }
}
