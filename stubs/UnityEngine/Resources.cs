// Stand-in for the Unity engine (UnityEngine.Resources): headless, serves the assets the host registered with Add.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

        // Not Unity: the host registers an asset under its Resources path.
        public static void Add(string path, Object asset) { s_Assets[path] = asset; }

        public static Object Load(string path)
        {
            Object o;
            return s_Assets.TryGetValue(path, out o) && o != null ? o : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            Object o = Load(path);
            if (o is T t) return t;
            return o is GameObject g ? g.GetComponent<T>() : null;
        }

        internal static void Clear() { s_Assets.Clear(); }
    }
}
