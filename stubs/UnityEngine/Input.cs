// Stand-in for the Unity engine (UnityEngine.Input, mouse only): headless, written from the project's calls.
namespace UnityEngine
{
    public static class Input
    {
        static Vector3 position;
        static bool pressed, down, up, hooked;

        public static Vector3 mousePosition => position;
        public static bool GetMouseButton(int button) => button == 0 && pressed;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        // Not Unity: the host sets the pointer once a frame before PlayerLoop.Step; Down/Up last until that frame's Updating.
        public static void SetMouse(Vector3 screenPos, bool isPressed)
        {
            if (!hooked)
            {
                hooked = true;
                PlayerLoop.Updating += () => { down = false; up = false; };
                PlayerLoop.WorldReset += () => { pressed = down = up = false; };
            }
            position = screenPos;
            if (isPressed && !pressed) down = true;
            if (!isPressed && pressed) up = true;
            pressed = isPressed;
        }
    }
}
