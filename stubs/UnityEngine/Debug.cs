// Stand-in for the Unity engine (UnityEngine.Debug): headless, log lines are printed to the console.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
        public static void LogError(object message) { System.Console.WriteLine("Error: " + message); }
    }
}
