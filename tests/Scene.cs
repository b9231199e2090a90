using System;
using System.Collections.Generic;
using System.IO;
using DevTools;
using UnityEngine;
using Xunit;

// The engine's state is global: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as the game does: a restarted engine, empty PlayerPrefs, DevTools.Create().
/// </summary>
public abstract class Scene : IDisposable
{
    protected readonly List<string> Logs = new List<string>();

    static Scene()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "devtools-tests", "prefs.json"));
    }

    protected Scene()
    {
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
        PlayerPrefs.DeleteAll();
        Player.Restart();
        DevTools.DevTools.Create();
        Application.logMessageReceived += OnLog;
    }

    public void Dispose() { Application.logMessageReceived -= OnLog; }

    private void OnLog(string condition, string stackTrace, LogType type) { Logs.Add(condition); }

    /// <summary>
    /// Runs the player's commands in turn and gives the screen after the last.
    /// </summary>
    protected static string Step(params string[] commands)
    {
        var screen = "";
        foreach (var command in commands)
            screen = Player.Step(command);
        return screen;
    }

    /// <summary>
    /// Runs an item by its path, as a game's code does, and gives the GM panel's screen.
    /// </summary>
    protected static string Gm(string path, string input = "")
    {
        GMPanel.instance.ExecuteGMItem(path, input);
        if (!GMPanel.instance.gameObject.activeSelf)
            GMPanel.Toggle();
        return Step("");
    }

    protected static T Add<T>(string name = "Go") where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }
}
