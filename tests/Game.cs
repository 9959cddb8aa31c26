using System;
using System.IO;
using BepInEx;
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

    internal static BaseUnityPlugin? Plugin { get; private set; }

    // Loads the plug-in again, as the host loads it, and runs frames until its loads finish. The
    // plug-in loaded before is switched off, so that one F10 dumps once.
    internal static string Load() => Capture(() =>
    {
        Plugin?.gameObject.SetActive(false);
        Plugin = Loader.LoadPlugins(Path.Combine(Dir, "Gacheak.dll"))[0];
        for (var i = 0; i < 10; i++) Engine.RunFrame();
    });

    internal static string Frame(params KeyCode[] pressed) => Capture(() => Engine.RunFrame(pressed));

    internal static string Capture(Action action)
    {
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    // Makes a GameObject under parent, in the active scene, and gives its first component.
    internal static T Make<T>(string name, GameObject? parent = null, params Type[] others) where T : Component
    {
        var gameObject = new GameObject(name, others);
        gameObject.transform.SetParent(parent?.transform);
        return gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
    }
}
