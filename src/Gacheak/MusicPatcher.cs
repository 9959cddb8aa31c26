using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Gacheak.Utils;

// Replaces the `AudioClip` of every `AudioSource` whose object name starts with a given prefix with a given replacement file
namespace Gacheak;

/// <summary>
/// One instance per scene and name prefix. It stays subscribed to sceneLoaded for the life of the
/// process.
/// </summary>
internal class MusicPatcher
{
    private readonly string sceneName;
    private readonly string objectNamePrefix;
    private AudioClip? customClip;

    private MusicPatcher(string sceneName, string objectNamePrefix)
    {
        this.sceneName = sceneName;
        this.objectNamePrefix = objectNamePrefix;
    }

    internal static IEnumerator Patch(string sceneName, string objectNamePrefix, string replacementFileName)
    {
        var patch = new MusicPatcher(sceneName, objectNamePrefix);
        // The handler is subscribed before the clip finishes loading. Loads that happen meanwhile
        // do nothing, because TrySwap needs customClip, and the active-scene check after loading
        // covers that gap.
        SceneManager.sceneLoaded += patch.OnSceneLoaded;

        yield return Res.LoadAudioClip(replacementFileName, clip =>
        {
            patch.customClip = clip;
            Plugin.Log.LogInfo(clip != null
                ? $"Custom clip loaded for {sceneName}/{objectNamePrefix}"
                : $"FAILED to load custom clip for {sceneName}/{objectNamePrefix}");
        });

        // If the target scene is already loaded, run the swap now
        if (SceneManager.GetActiveScene().name == sceneName)
            patch.TrySwap();
    }

    // Runs every time any scene loads; bails unless it's our target
    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.name != sceneName) return;
        TrySwap();
    }

    // Finds AudioSources whose GameObject name matches and swaps the clip on each
    void TrySwap()
    {
        if (customClip is null) return;

        // FindObjectsOfTypeAll also returns inactive objects, so their sources are swapped too.
        var sources = Resources.FindObjectsOfTypeAll<AudioSource>();
        foreach (var source in sources)
        {
            if (!source.gameObject.name.StartsWith(objectNamePrefix)) continue;
            if (source.clip == customClip) continue; // already swapped, leave it alone

            Plugin.Log.LogInfo($"Swapping clip on {source.gameObject.name}");
            // Stop followed by Play restarts the replacement clip from its start.
            source.Stop();
            source.clip = customClip;
            source.Play();
        }
    }
}
