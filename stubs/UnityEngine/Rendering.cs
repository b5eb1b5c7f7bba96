// Stand-in for the Unity engine (Sprite, Renderer, SpriteRenderer, LineRenderer, SortingLayer, ParticleSystem): headless, keeps what would be drawn as readable state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
    }

    public struct SortingLayer
    {
        static readonly List<string> names = new List<string> { "Default" };

        public static int NameToID(string name)
        {
            int i = names.IndexOf(name);
            if (i < 0) { names.Add(name); i = names.Count - 1; }
            return i;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public int sortingLayerID;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, Math.Max(0, value)); }
        }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    // Plays for `duration` seconds of game time (or until stopped, when `loop`).
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool loop;
        bool playing;
        float startTime;

        /// <summary>
        /// isPlaying turns false as soon as duration has passed since Play; in Unity a non-looping
        /// system stays playing until its last particles have died, which can be later.
        /// </summary>
        public bool isPlaying { get { return playing && (loop || Time.time - startTime < duration); } }

        public void Play() { playing = true; startTime = Time.time; }
        public void Stop() { playing = false; }
    }
}
