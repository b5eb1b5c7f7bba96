// Stand-in for the Unity engine (UnityEngine.SceneManagement, UnityEngine.AsyncOperation): headless; a scene is
// built in code by the builder the host registered for it, at the end of the frame the load was asked in.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; internal set; }
        public float progress => isDone ? 1f : 0.9f;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, KeyValuePair<string, Action>> s_Builders = new Dictionary<int, KeyValuePair<string, Action>>();
        static Scene s_Active = new Scene("", -1);
        static int s_Pending = -1;
        static AsyncOperation s_PendingOp;

        // Not Unity: the host registers the code that builds the scene of that build index.
        public static void Register(int buildIndex, string name, Action build)
        {
            s_Builders[buildIndex] = new KeyValuePair<string, Action>(name, build);
        }

        public static Scene GetActiveScene() { return s_Active; }

        public static void LoadScene(int sceneBuildIndex) { Queue(sceneBuildIndex, sceneBuildIndex.ToString(), null); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return Queue(IndexOf(sceneName), sceneName, new AsyncOperation()); }

        static int IndexOf(string name)
        {
            foreach (var kv in s_Builders) if (kv.Value.Key == name) return kv.Key;
            return -1;
        }

        static AsyncOperation Queue(int index, string label, AsyncOperation op)
        {
            if (!s_Builders.ContainsKey(index))
            {
                Debug.LogError("Scene '" + label + "' couldn't be loaded because it has not been added to the build settings.");
                return op;
            }
            s_Pending = index;
            s_PendingOp = op;
            return op;
        }

        // End of frame: unload the scene (DontDestroyOnLoad roots stay) and build the asked one, unless an async
        // load is still held back by allowSceneActivation = false. Objects the new scene's Awakes destroy go at once.
        internal static bool LoadPending()
        {
            if (s_Pending < 0 || (s_PendingOp != null && !s_PendingOp.allowSceneActivation)) return false;
            int index = s_Pending;
            AsyncOperation op = s_PendingOp;
            s_Pending = -1;
            s_PendingOp = null;
            PlayerLoop.UnloadScene();
            var builder = s_Builders[index];
            s_Active = new Scene(builder.Key, index);
            try { builder.Value?.Invoke(); }
            catch (Exception e) { PlayerLoop.Report("scene builder '" + builder.Key + "'", e); }
            if (op != null) op.isDone = true;
            return true;
        }

        internal static void Clear()
        {
            s_Active = new Scene("", -1);
            s_Pending = -1;
            s_PendingOp = null;
        }
    }
}
