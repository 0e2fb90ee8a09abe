// Stands in for the Unity player: what it does when the game starts. It points the Application paths at the
// repo's StreamingAssets/ and a data folder, loads the first scene's "GameRoot" object (the hub SWDApplication,
// GameSetting, and the objects under it that the hub's Inspector fields name: the loading image, the
// connecting display and the avatar, with the parts of them the code uses), keeps it across level loads, and
// runs the engine stand-in's frame loop at about 30 frames a second until Application.Quit or Ctrl+C. Its
// Resources hold the few prefabs that are code, not art, with their components.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

public static class GamePlayer
{
    public const float FrameTime = 1f / 30f;

    /// <summary>
    /// The start, as the player does it before the first frame.
    /// </summary>
    public static GameObject Start(string repoRoot, string persistentDataPath)
    {
        Directory.CreateDirectory(persistentDataPath);
        EngineLoop.SetPaths(repoRoot, Path.Combine(repoRoot, "StreamingAssets"), persistentDataPath);

        // What the build's Resources hold that is code, not art: these prefabs carry their own components.
        Holds<DownLoadDataHttp>("Tools/DownLoadDataHttp");
        Holds<UI_WebBulletinBoard>("Assetbundles/GameObjectPrefab/UI_WebBulletinBoard");
        // The prefabs a gig's game is built from, with their own components: the stage system, and the match-3
        // game's core and the levels the shipped gigs name.
        Holds<GameStageSystem>("Assetbundles/GameObjectPrefab/GameStageSystem");
        Holds<ControlAssistant>("Assetbundles/GameObjectPrefab/Core");
        Holds<LevelButton>("Assetbundles/GameObjectPrefab/Notice_Level_9611");
        Holds<LevelButton>("Assetbundles/GameObjectPrefab/Notice_Level_9615");

        // As a scene loads: every object and field is in place before the first Awake.
        GameObject gameRoot = new GameObject("GameRoot");
        gameRoot.SetActive(false);
        gameRoot.AddComponent<GameSetting>();
        SWDApplication hub = gameRoot.AddComponent<SWDApplication>();
        hub.LoadingImage = LoadingImage(gameRoot.transform);
        hub.connectDisplay = ConnectingDisplay(gameRoot.transform);
        Avatar(gameRoot.transform);
        UnityEngine.Object.DontDestroyOnLoad(gameRoot);
        gameRoot.SetActive(true);
        return gameRoot;
    }

    // The Resources prefab at that path, with its component T (once, however often the player starts).
    static void Holds<T>(string path) where T : Component
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab.GetComponent<T>() == null)
            prefab.AddComponent<T>();
    }

    static GameObject Child(Transform parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent;
        return child;
    }

    // The loading image, with the progress line PatchProgress writes.
    static GameObject LoadingImage(Transform parent)
    {
        GameObject loadingImage = Child(parent, "LoadingImage");
        PatchProgress progress = loadingImage.AddComponent<PatchProgress>();
        progress.progressUI = Child(loadingImage.transform, "Progress");
        progress.progressPercent = progress.progressUI.AddComponent<UILabel>();
        progress.totalProgress = Child(progress.progressUI.transform, "TotalProgress").AddComponent<UILabel>();
        progress.progressUI.SetActive(false);
        return loadingImage;
    }

    // The connecting layer, with its connecting panel, sample mark and wear-change label.
    static GameObject ConnectingDisplay(Transform parent)
    {
        GameObject root = Child(parent, "ConnectingDisplay");
        ConnectingDisplay display = root.AddComponent<ConnectingDisplay>();
        display.connectPanel = Child(root.transform, "ConnectPanel");
        display.connectPanel.SetActive(false);
        display.sampleMark = Child(root.transform, "SampleMark");
        display.changeWord = Child(root.transform, "ChangeWord").AddComponent<UILabel>();
        display.changeWord.gameObject.SetActive(false);
        return root;
    }

    // The avatar the systems dress and pose: its content, the girl model and the camera that draws her.
    static void Avatar(Transform parent)
    {
        GameObject root = Child(parent, "Avatar");
        Avatar_PartSelector avatar = root.AddComponent<Avatar_PartSelector>();
        avatar.content = Child(root.transform, "Content");
        avatar.avatarGirl = Child(avatar.content.transform, "AvatarGirl");
        avatar.avaterMainCamera = Child(root.transform, "AvatarCamera").AddComponent<Camera>();
    }

    /// <summary>
    /// The repo holding Game.sln, above the running binary.
    /// </summary>
    public static string FindRepoRoot()
    {
        DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Game.sln")))
            dir = dir.Parent;
        if (dir == null)
            throw new DirectoryNotFoundException("Game.sln not found above " + AppContext.BaseDirectory);
        return dir.FullName;
    }

    static void Main(string[] args)
    {
        string repoRoot = FindRepoRoot();
        Start(repoRoot, Path.Combine(AppContext.BaseDirectory, "PersistentData"));

        // Ctrl+C ends the frame loop, as closing the player does.
        bool interrupted = false;
        Console.CancelKeyPress += (sender, e) => { e.Cancel = true; interrupted = true; };

        Stopwatch clock = Stopwatch.StartNew();
        long frame = 0;
        while (!EngineLoop.quitRequested && !Volatile.Read(ref interrupted))
        {
            EngineLoop.Step(FrameTime);
            frame++;
            long wait = (long)(frame * FrameTime * 1000f) - clock.ElapsedMilliseconds;
            if (wait > 0)
                Thread.Sleep((int)wait);
        }
        // The player writes the prefs when it ends; the process ends with the game, connection threads included.
        PlayerPrefs.Save();
        Environment.Exit(0);
    }
}
