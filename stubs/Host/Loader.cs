// Stand-in for the BepInEx loader and the game's run: loads the plug-in DLL, puts each plug-in on a
// GameObject kept across scene loads, then runs one frame a line of standard input, that line naming
// the key pressed in it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using BepInEx;
using BepInEx.Logging;
using UnityEngine;

namespace Host;

public static class Loader
{
    static readonly ManualLogSource log = new("Host");

    public static List<BaseUnityPlugin> LoadPlugins(string dllPath)
    {
        var plugins = new List<BaseUnityPlugin>();
        foreach (var type in Assembly.LoadFrom(dllPath).GetTypes())
        {
            var info = type.GetCustomAttribute<BepInPlugin>();
            if (info == null || !typeof(BaseUnityPlugin).IsAssignableFrom(type)) continue;
            log.LogInfo($"Loading [{info.Name} {info.Version}] ({info.GUID})");
            var holder = new GameObject(info.GUID);
            UnityEngine.Object.DontDestroyOnLoad(holder);
            plugins.Add((BaseUnityPlugin)holder.AddComponent(type));
        }
        return plugins;
    }

    static void Main(string[] args)
    {
        LoadPlugins(args.Length > 0 ? Path.GetFullPath(args[0]) : Path.Combine(AppContext.BaseDirectory, "Gacheak.dll"));
        for (string? line; (line = Console.ReadLine()?.Trim()) != null;)
            Engine.RunFrame(line == "" ? [] : [Enum.Parse<KeyCode>(line, true)]);
        // A few more frames, so that the loads finish.
        for (var i = 0; i < 10; i++)
            Engine.RunFrame();
    }
}
