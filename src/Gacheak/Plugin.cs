/*
 * BepInEx entry point. Awake sets the shared logger, applies all Harmony patches, loads
 * localization overrides and the logo, then starts coroutines that load replacement audio. Update
 * gives an F10 key that writes every debug dump.
 */
global using System.Collections.Generic;
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using System.Collections;
using System.Reflection;
using System.IO;
using Gacheak.Utils;
using Gacheak.Patches;
using UnityEngine;

namespace Gacheak;

[BepInPlugin(Id, "Gacheak", "0.1.0")]
public class Plugin : BaseUnityPlugin
{
    public const string Id = "bridalio.Gacheak";

    public static string Name => "Gacheak";

    public static string Version => "0.1.0";

    /// <summary>
    /// The folder holding the plugin DLL. Every asset and dump path in the mod is relative to it.
    /// </summary>
    internal static readonly string AssetDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)!;

    internal static ManualLogSource Log { get; private set; } = null!;

    void Awake()
    {
        // Must come first, because every later step logs through Log.
        Log = Logger;

        // Applies each [HarmonyPatch] class in this assembly, including the GetText postfixes and
        // the SFX prefix.
        new Harmony(Id).PatchAll();
        LocalizationPatcher.Load();
        LogoPatch.HookIn();
        StartCoroutine(InitAll());

        Log.LogInfo($"Plugin {Name} is loaded. AssetDir: {AssetDir}");
    }

    IEnumerator InitAll()
    {
        // All four coroutines start at once and run concurrently. Yielding on each afterwards only
        // holds back the final log until the slowest finishes.
        var coroutines = new List<Coroutine> {
            StartCoroutine(SfxPatcher.Patch("SFXI Impact Basketball", "Sfx/spank-dribble.wav")),
            StartCoroutine(SfxPatcher.Patch("SFXI UI Titlescreen button*", "Sfx/woo.wav")),

            StartCoroutine(MusicPatcher.Patch("Title", "Music Title", "Sfx/title-music.ogg")),
            StartCoroutine(MusicPatcher.Patch("Airport", "Music Airport", "Sfx/airport-music.ogg")),
        };
        foreach (var coroutine in coroutines) yield return coroutine;

        Log.LogDebug("All assets loaded");
    }

    void Update()
    {
        // GetKeyDown is true only on the frame the key goes down, so holding F10 dumps once.
        if (Input.GetKeyDown(KeyCode.F10))
        {
            ModDebug.DumpScene();
            ModDebug.DumpAirportText();
            ModDebug.DumpAirportHierarchy();
            ModDebug.DumpMusicTaggedObjects();
            ModDebug.DumpEnableMusicInstances();
            LocalizationPatcher.DumpLanguage(LocalizedText.CURRENT_LANGUAGE);
        }
    }
}
