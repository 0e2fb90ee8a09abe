// Stands in for the Unity player: what it does when the game starts. It points the Application paths at the
// repo's StreamingAssets/ and a data folder, creates the "GameRoot" object that the first scene held (the hub
// SWDApplication and GameSetting), keeps it across level loads, and runs the engine stand-in's frame loop at
// about 30 frames a second until Application.Quit.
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

        GameObject gameRoot = new GameObject("GameRoot");
        gameRoot.AddComponent<GameSetting>();
        gameRoot.AddComponent<SWDApplication>();
        UnityEngine.Object.DontDestroyOnLoad(gameRoot);
        return gameRoot;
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

        Stopwatch clock = Stopwatch.StartNew();
        long frame = 0;
        while (!EngineLoop.quitRequested)
        {
            EngineLoop.Step(FrameTime);
            frame++;
            long wait = (long)(frame * FrameTime * 1000f) - clock.ElapsedMilliseconds;
            if (wait > 0)
                Thread.Sleep((int)wait);
        }
    }
}
