using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

// The plug-in's state is static, as in the game, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Gacheak.Tests;

/// <summary>
/// Drives the plug-in as the host does, and gives what it logged.
/// </summary>
static class Game
{
    internal static readonly string Dir = AppContext.BaseDirectory;

    // Loads the plug-in again, as the host loads it, and runs frames until its loads finish.
    internal static string Load() => Capture(() =>
    {
        Loader.LoadPlugins(Path.Combine(Dir, "Gacheak.dll"));
        for (var i = 0; i < 10; i++) Engine.RunFrame();
    });

    internal static string Frame(params KeyCode[] pressed) => Capture(() => Engine.RunFrame(pressed));

    static string Capture(Action action)
    {
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    // Makes a GameObject under parent, in the active scene.
    internal static GameObject Make(string name, GameObject? parent = null, params Type[] components)
    {
        var gameObject = new GameObject(name, components);
        gameObject.transform.SetParent(parent?.transform);
        return gameObject;
    }
}
