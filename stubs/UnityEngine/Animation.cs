// Stand-in for the Unity engine (Animator, AnimatorStateInfo, AnimationCurve, Keyframe): headless, states play on the clock, no controller asset.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }

        public bool IsName(string name) { return this.name == name; }
    }

    // No controller: Play(name) and SetTrigger(name) start the state of that name from 0, and
    // enabling the object restarts the current state, as Unity restarts the default state.
    // stateLength (non-Unity) is the length in seconds of every state, 1 s unless the host sets it.
    public class Animator : Behaviour
    {
        public float stateLength = 1f;
        public AnimatorUpdateMode updateMode;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string state = "";
        float stateTime, stamp = float.NaN, playSpeed = 1f;   // NaN until the state starts: it is at 0 before then

        float Now { get { return updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledTime : Time.time; } }

        void Advance()
        {
            float now = Now;
            if (!float.IsNaN(stamp)) stateTime += (now - stamp) * playSpeed;
            stamp = now;
        }

        public float speed
        {
            get { return playSpeed; }
            set { Advance(); playSpeed = value; }
        }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            stateTime = (float.IsInfinity(normalizedTime) ? 0f : normalizedTime) * stateLength;
            stamp = Now;
        }

        public void SetTrigger(string name) { Play(name); }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Advance();
            float len = stateLength > 0f ? stateLength : 1f;
            return new AnimatorStateInfo { name = state, normalizedTime = stateTime / len, length = len };
        }

        void OnEnable() { stateTime = 0f; stamp = Now; }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    // Evaluates like Unity: cubic Hermite between keys with their tangents, clamped outside them.
    // A curve with no keys (non-Unity) runs linearly from 0 to 1 over time 0..1.
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            m_Keys = keys == null ? new Keyframe[0] : (Keyframe[])keys.Clone();
            Array.Sort(m_Keys, (x, y) => x.time.CompareTo(y.time));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }

        public float Evaluate(float time)
        {
            Keyframe[] k = m_Keys;
            if (k == null || k.Length == 0) return Mathf.Clamp01(time);
            if (time <= k[0].time) return k[0].value;
            if (time >= k[k.Length - 1].time) return k[k.Length - 1].value;
            int i = 1;
            while (k[i].time < time) i++;
            Keyframe a = k[i - 1], b = k[i];
            float dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            float s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * a.outTangent * dt
                 + (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * b.inTangent * dt;
        }
    }
}
