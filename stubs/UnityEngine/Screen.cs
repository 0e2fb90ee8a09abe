// Stands in for the Unity engine: Screen, a fixed 1280x720 landscape screen.
namespace UnityEngine
{
    public static partial class Screen
    {
        public static int width => 1280;
        public static int height => 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }
}
