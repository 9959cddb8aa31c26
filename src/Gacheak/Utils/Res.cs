/*
 * A coroutine loads an audio file from the plugin folder through UnityWebRequest. It hands the
 * clip to the callback, or null on a missing file, unknown extension or failed request. On each of
 * these paths the callback is called once. Callers yield on it and store the clip from the
 * callback.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

namespace Gacheak.Utils;

internal static class Res
{
    // Loads an audio file from Plugin.AssetDir, determining the file type from its extension
    internal static IEnumerator LoadAudioClip(string fileName, System.Action<AudioClip?> onLoaded)
    {
        var path = Path.Combine(Plugin.AssetDir, fileName);
        if (!File.Exists(path))
        {
            Plugin.Log.LogWarning($"Audio file not found: {path}");
            onLoaded(null);
            yield break;
        }

        // The extension is lower-cased first, so "title-music.OGG" still maps to OGGVORBIS.
        var audioType = Path.GetExtension(fileName).ToLowerInvariant() switch
        {
            ".wav" => AudioType.WAV,
            ".ogg" => AudioType.OGGVORBIS,
            ".mp3" => AudioType.MPEG,
            ".aiff" or ".aif" => AudioType.AIFF,
            _ => AudioType.UNKNOWN
        };

        if (audioType == AudioType.UNKNOWN)
        {
            Plugin.Log.LogError($"Unsupported audio file extension '{Path.GetExtension(fileName).ToLowerInvariant()}' for {fileName}");
            onLoaded(null);
            yield break;
        }

        using var req = UnityWebRequestMultimedia.GetAudioClip("file://" + path, audioType);
        yield return req.SendWebRequest();

        if (req.result != UnityWebRequest.Result.Success)
        {
            Plugin.Log.LogError($"Failed to load {fileName}: {req.error}");
            onLoaded(null);
        }
        else
        {
            // GetContent is called only after a successful request.
            onLoaded(DownloadHandlerAudioClip.GetContent(req));
        }
    }
}
