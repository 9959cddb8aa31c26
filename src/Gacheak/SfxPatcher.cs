using HarmonyLib;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// If clips match, the specified prefabs always uses the clip specified. This also matches `Match a' and `Match b' with `Match*'.
namespace Gacheak;

[HarmonyPatch(typeof(SFX_Instance), nameof(SFX_Instance.GetClip))]
static class SfxPatcher
{
    // Maintains `(clip name, replacement clip)` pairs that are used for swapping the clips.
    private static readonly Dictionary<string, AudioClip?> swaps = [];

    internal static IEnumerator Patch(string sfxName, string fileName)
    {
        // While the file loads, or if loading fails, the entry stays null. The prefix skips null
        // entries, so the game's own clip is used.
        swaps[sfxName] = null; // placeholder so lookup doesn't fail while loading

        yield return Utils.Res.LoadAudioClip(fileName, clip =>
        {
            swaps[sfxName] = clip;
            Plugin.Log.LogInfo(clip != null
                ? $"Loaded SFX swap for '{sfxName}'"
                : $"FAILED to load SFX swap for '{sfxName}'");
        });
    }

    [HarmonyPrefix]
    static bool GetClip_Prefix(SFX_Instance __instance, ref AudioClip __result)
    {
        foreach ((var sfxName, var replacement) in swaps)
        {
            if (replacement == null) continue;

            // "*" works only as a trailing wildcard. "SFXI UI Titlescreen button*" matches "SFXI
            // UI Titlescreen button 2". If several entries match, the first one found in
            // dictionary order wins.
            var matches = sfxName.EndsWith('*')
                ? __instance.name.StartsWith(sfxName[..^1])
                : __instance.name == sfxName;

            if (matches)
            {
                __result = replacement;
                Plugin.Log.LogDebug($"Patching audio clip for {__instance.name}");
                // Returning false skips GetClip, so __result is the clip the caller receives.
                return false; // skip the original method
            }
        }

        return true; // run the original method
    }
}
