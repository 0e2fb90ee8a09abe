// Stands in for the Unity engine: Input, KeyCode and Event. There is no keyboard, mouse or touch screen:
// nothing is pressed and the pointer rests at the origin.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        A = 97, I = 105, O = 111, P = 112,
        F1 = 282, F2 = 283, F4 = 285,
    }

    public static partial class Input
    {
        public static int touchCount => 0;
        public static Vector3 mousePosition => Vector3.zero;

        public static float GetAxis(string axisName) => 0f;
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
    }

    public partial class Event
    {
        public static Event current { get; set; } = new Event();

        public Vector2 mousePosition;
    }
}
