// Stands in for the Unity engine's player loop: the host calls Step once per frame (stand-in only class).
namespace UnityEngine
{
    public static class EngineLoop
    {
        public static void SetPaths(string dataPath, string streamingAssetsPath, string persistentDataPath)
        {
            Application.SetPaths(dataPath, streamingAssetsPath, persistentDataPath);
        }

        // One frame: Start, FixedUpdate, Update, coroutines, Invoke timers, LateUpdate,
        // a pending level load, end-of-frame coroutines, destroys; then Time advances.
        public static void Step(float deltaTime) { Runner.Frame(deltaTime); }

        public static bool quitRequested { get; internal set; }

        public static void Reset()
        {
            Runner.Reset();
            Time.Reset();
            Application.Reset();
            PlayerPrefs.Reset();
            Resources.Reset();
            quitRequested = false;
        }
    }
}
