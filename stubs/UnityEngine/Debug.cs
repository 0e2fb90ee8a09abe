// Stands in for the Unity engine: UnityEngine.Debug (one line per message on stdout/stderr).
using System;

namespace UnityEngine
{
    public partial class Debug
    {
        static string Line(object message) { return (message == null ? "Null" : message.ToString()).Replace("\r", "").Replace("\n", " | "); }

        public static void Log(object message) { Console.Out.WriteLine(Line(message)); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + Line(message)); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + Line(message)); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + Line(exception)); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
