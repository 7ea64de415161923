using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine, empty saves and a fixed random seed, loads its scene
/// through example/'s builder and fails if a script threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Errors = new List<string>();

    /// <summary>A new folder for this run's saves: the player's own are never read or changed.</summary>
    static readonly string SaveFolder = System.IO.Directory.CreateTempSubdirectory("game-test-").FullName;

    protected GameTest()
    {
        Application.persistentDataPath = SaveFolder;
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        Application.quitRequested = false;
        API.IsRemoveAds = false;
        Application.logMessageReceived += Log;
        Scenes.Register();
    }

    void Log(string message, string stack, LogType type)
    {
        if (type == LogType.Exception) Errors.Add(message + "\n" + stack);
    }

    public void Dispose()
    {
        Application.logMessageReceived -= Log;
        Engine.Reset();
        Assert.Empty(Errors);
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step(Program.Step);
    }

    /// <summary>Runs frames for this many seconds without touching the input.</summary>
    protected static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += Program.Step) Engine.Step(Program.Step);
    }

    /// <summary>Runs frames until the condition holds, at most for the cap; returns whether it held.</summary>
    protected static bool RunUntil(Func<bool> condition, float cap)
    {
        for (float t = 0; t < cap; t += Program.Step)
        {
            if (condition()) return true;
            Engine.Step(Program.Step);
        }
        return condition();
    }

    protected static void Click(string name) => Program.Click(name);
}
