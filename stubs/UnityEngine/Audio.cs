// Stand-in for the Unity engine (AudioClip, AudioSource): headless, no sound; keeps what was played as readable state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>
        /// Unity's AudioClip has no public constructor, since clips come from assets or
        /// AudioClip.Create. Here a clip is only a name and a length in seconds, with no sample
        /// data.
        /// </summary>
        public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }

        public float length { get; private set; }
    }

    // Played: every clip name started by Play/PlayOneShot since the world was last reset (non-Unity, for reading).
    public class AudioSource : Behaviour
    {
        public static readonly List<string> Played = new List<string>();

        static AudioSource() { PlayerLoop.WorldReset += () => Played.Clear(); }

        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        bool playing, paused;
        float startTime, pausedAt;

        public bool isPlaying
        {
            get
            {
                if (!playing || paused || clip == null) return false;
                return loop || (Time.unscaledTime - startTime) * Mathf.Abs(pitch) < clip.length;
            }
        }

        public void Play()
        {
            playing = clip != null;
            paused = false;
            startTime = Time.unscaledTime;
            if (clip != null) Played.Add(clip.name);
        }

        public void Stop() { playing = false; paused = false; }

        public void Pause()
        {
            if (!isPlaying) return;
            paused = true;
            pausedAt = Time.unscaledTime;
        }

        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            startTime += Time.unscaledTime - pausedAt;
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) Played.Add(clip.name); }

        void OnEnable() { if (playOnAwake && clip != null) Play(); }
    }
}
