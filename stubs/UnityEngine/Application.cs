// Stands in for the Unity engine: UnityEngine.Application (paths from the host, level loads, quit).
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Application
    {
        static string s_PendingLevel;
        static int s_PendingIndex;
        static readonly List<AsyncOperation> s_PendingOps = new List<AsyncOperation>();

        public static string dataPath { get; private set; } = "";
        public static string streamingAssetsPath { get; private set; } = "";
        public static string persistentDataPath { get; private set; } = "";
        public static string loadedLevelName { get; private set; } = "";
        public static int loadedLevel { get; private set; }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;

        internal static void SetPaths(string data, string streamingAssets, string persistent)
        {
            dataPath = data; streamingAssetsPath = streamingAssets; persistentDataPath = persistent;
        }

        // No scene content is loaded: at the end of the frame every root object not marked
        // DontDestroyOnLoad is destroyed and the level's name becomes loadedLevelName.
        public static void LoadLevel(string name) { s_PendingLevel = name; s_PendingIndex = -1; }
        /// <summary>
        /// loadedLevelName becomes the index as text ("3" after LoadLevel(3)), where Unity gives
        /// the scene's name.
        /// </summary>
        public static void LoadLevel(int index) { s_PendingLevel = index.ToString(); s_PendingIndex = index; }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            AsyncOperation op = new AsyncOperation { m_Done = false };
            s_PendingOps.Add(op);
            return op;
        }
        public static AsyncOperation LoadLevelAsync(int index)
        {
            AsyncOperation op = LoadLevelAsync(index.ToString());
            s_PendingIndex = index;
            return op;
        }

        internal static void FinishLevelLoad()
        {
            if (s_PendingLevel == null) return;
            foreach (GameObject go in GameObject.s_Scene.ToArray())
                if (go.transform.m_Parent == null && !go.m_DontDestroyOnLoad) Object.Destroy(go);
            loadedLevelName = s_PendingLevel;
            // Unity gives the scene's build index here, but a level loaded by name in this stub
            // counts one up from the last instead.
            loadedLevel = s_PendingIndex >= 0 ? s_PendingIndex : loadedLevel + 1;
            s_PendingLevel = null;
            foreach (AsyncOperation op in s_PendingOps) op.m_Done = true;
            s_PendingOps.Clear();
        }

        // As Unity does when the player quits, the prefs are written.
        public static void Quit() { PlayerPrefs.Save(); EngineLoop.quitRequested = true; }
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        internal static void Reset()
        {
            loadedLevelName = "";
            loadedLevel = 0;
            s_PendingLevel = null;
            s_PendingOps.Clear();
            targetFrameRate = -1;
        }
    }
}
