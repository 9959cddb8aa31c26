/*
 * Checks that one Game.Load logs each asset the plug-in loads from its folder and registers a
 * Harmony patch on SFX_Instance.GetClip under Plugin.Id.
 */
using HarmonyLib;
using Xunit;

namespace Gacheak.Tests;

public class LoadTests
{
    [Fact]
    public void Load_AppliesPatchesAndLoadsEveryAsset()
    {
        var log = Game.Load();

        // TrimEnd drops any trailing slash of Game.Dir, since the logged AssetDir has none.
        Assert.Contains("Plugin Gacheak is loaded. AssetDir: " + Game.Dir.TrimEnd('/'), log);
        Assert.Contains("Loaded 0 overrides for English from patch-English.csv", log);
        Assert.Contains("Custom logo sprite loaded", log);
        Assert.Contains("Loaded SFX swap for 'SFXI Impact Basketball'", log);
        Assert.Contains("Loaded SFX swap for 'SFXI UI Titlescreen button*'", log);
        Assert.Contains("Custom clip loaded for Title/Music Title", log);
        Assert.Contains("Custom clip loaded for Airport/Music Airport", log);
        Assert.Contains("All assets loaded", log);
        // Owners lists the Harmony IDs patching GetClip, so finding Plugin.Id shows the patch
        // belongs to this plug-in.
        Assert.Contains(Plugin.Id, Harmony.GetPatchInfo(typeof(SFX_Instance).GetMethod(nameof(SFX_Instance.GetClip)))!.Owners);
    }
}
