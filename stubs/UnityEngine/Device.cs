// Stands in for the Unity engine: Handheld (full-screen movies) and Profiler. No movie is shown; the profiler
// reports the managed heap.
namespace UnityEngine
{
    public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }

    public enum FullScreenMovieScalingMode { None = 0, AspectFit = 1, AspectFill = 2, Fill = 3 }

    public static partial class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) => false;
    }

    public static partial class Profiler
    {
        public static uint GetTotalAllocatedMemory() => (uint)System.Math.Min(uint.MaxValue, System.GC.GetTotalMemory(false));
    }
}
