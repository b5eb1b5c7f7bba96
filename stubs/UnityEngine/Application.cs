// Stand-in for the Unity engine (UnityEngine.Application): headless, URLs are printed instead of opened.
namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url) { System.Console.WriteLine("OpenURL: " + url); }
    }
}
