/*
 * Diagnostic dumps run from Plugin.Update. DumpScene writes the active scene's hierarchy with
 * visual details to a text file, and the other methods log TMP_Text objects, AudioSources under
 * "Airport", objects tagged Music and EnableMusic instances. Each method works on its own and only
 * reads live scene state. Paths come from GetPath, built the same way as in LogoPatch, so they
 * compare directly with LogoPatch's path constants.
 */
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Gacheak.Utils;

internal static class ModDebug
{
    internal static void DumpScene()
    {
        var scene = SceneManager.GetActiveScene();
        var sb = new StringBuilder();
        // The timestamp is real time since startup, to three decimals.
        sb.AppendLine($"--- Hierarchy of scene '{scene.name}' at t={Time.realtimeSinceStartup:F3} ---");
        foreach (var root in scene.GetRootGameObjects())
            DumpRecursive(root.transform, 0, sb);
        sb.AppendLine("--- Hierarchy dump end ---");

        // The name includes scene and frame count, so dumps from different frames never overwrite
        // each other, while two in the same frame would.
        var name = Path.Combine(Plugin.AssetDir, $"scene-dump-{scene.name}-{Time.frameCount}.txt");
        File.WriteAllText(name, sb.ToString());
        Plugin.Log.LogInfo($"Wrote scene dump to {name}");
    }

    /// <summary>
    /// Depth-first walk, indenting two spaces per level. Each transform gets a line with its name,
    /// activeSelf/activeInHierarchy and component type names.
    /// </summary>
    static void DumpRecursive(Transform t, int depth, StringBuilder sb)
    {
        var indent = new string(' ', depth * 2);
        var components = t.GetComponents<Component>();
        // Null component entries are printed as "null" instead of throwing.
        var compNames = string.Join(", ", components.Select(c => c?.GetType().Name ?? "null"));
        sb.AppendLine($"{indent}{t.name} [active={t.gameObject.activeSelf}/{t.gameObject.activeInHierarchy}] [{compNames}]");

        // Also dump specific visual properties that might matter
        foreach (var c in components)
        {
            // Each component matching one of these types adds one detail line. Other components
            // appear only in the name list above.
            switch (c)
            {
                case Image img:
                    // Cull and alpha show "n/a" when no CanvasRenderer is present. Alpha has two
                    // decimals.
                    sb.AppendLine($"{indent}  Image: enabled={img.enabled} sprite={img.sprite?.name ?? "null"} color={img.color} " +
                                  $"canvasRenderer.cull={img.GetComponent<CanvasRenderer>()?.cull.ToString() ?? "n/a"}" +
                                  $" alpha={img.canvasRenderer?.GetAlpha().ToString("F2") ?? "n/a"}");
                    break;
                case CanvasRenderer cr:
                    sb.AppendLine($"{indent}  CanvasRenderer: cull={cr.cull} alpha={cr.GetAlpha():F2}");
                    break;
                case Canvas canvas:
                    sb.AppendLine($"{indent}  Canvas: enabled={canvas.enabled} renderMode={canvas.renderMode}");
                    break;
                case RectTransform rt:
                    sb.AppendLine($"{indent}  RectTransform: anchoredPosition={rt.anchoredPosition} sizeDelta={rt.sizeDelta} localScale={rt.localScale}");
                    break;
                case SpriteRenderer sr:
                    sb.AppendLine($"{indent}  SpriteRenderer: enabled={sr.enabled} sprite={sr.sprite?.name ?? "null"} color={sr.color}");
                    break;
                case RawImage raw:
                    sb.AppendLine($"{indent}  RawImage: enabled={raw.enabled} texture={raw.texture?.name ?? "null"}");
                    break;
            }
        }

        // Enumerating a Transform yields its direct children, so recursion covers the whole
        // subtree.
        foreach (Transform child in t)
            DumpRecursive(child, depth + 1, sb);
    }

    internal static void DumpAirportText()
    {
        Plugin.Log.LogInfo($"--- TMP_Text in scene '{SceneManager.GetActiveScene().name}' ---");

        var count = 0;
        // FindObjectsOfTypeAll also returns assets and prefabs that belong to no scene. The
        // IsValid check below keeps only objects in a loaded scene, from any scene, not just the
        // active one.
        var texts = Resources.FindObjectsOfTypeAll<TMPro.TMP_Text>();
        foreach (var text in texts)
        {
            if (!text.gameObject.scene.IsValid()) continue;
            Plugin.Log.LogInfo($"{GetPath(text.transform)} | text: \"{text.text}\"");
            count++;
        }
        Plugin.Log.LogInfo($"--- {count} TMP_Text found ---");
    }

    internal static void DumpAirportHierarchy()
    {
        // GameObject.Find only finds active objects. When nothing is found, this logs a warning
        // and stops.
        var airport = GameObject.Find("Airport");
        if (airport == null) { Plugin.Log.LogWarning("Airport GameObject not found"); return; }

        Plugin.Log.LogInfo("--- Airport hierarchy AudioSources ---");
        // Passing true includes inactive descendants, and the result also holds the Airport
        // transform itself.
        foreach (var t in airport.GetComponentsInChildren<Transform>(true))
        {
            var source = t.GetComponent<AudioSource>();
            if (source == null) continue;

            var path = GetPath(t);
            var clip = source.clip?.name ?? "null";
            var scripts = string.Join(", ", t.GetComponents<MonoBehaviour>().Select(c => c.GetType().Name));
            Plugin.Log.LogInfo($"AudioSource on {path} | clip: {clip} | playing: {source.isPlaying} | loop: {source.loop} | scripts: {scripts}");
        }
    }

    internal static void DumpMusicTaggedObjects()
    {
        Plugin.Log.LogInfo("--- Objects tagged Music ---");
        GameObject[] musicObjects;
        try
        {
            // FindGameObjectsWithTag throws UnityException when the tag is not defined. The
            // exception is caught so the other dumps still run.
            musicObjects = GameObject.FindGameObjectsWithTag("Music");
        }
        catch (UnityException)
        {
            Plugin.Log.LogWarning("Music tag not defined or lookup failed");
            return;
        }

        if (musicObjects.Length == 0)
        {
            Plugin.Log.LogInfo("No objects tagged Music found");
            return;
        }

        foreach (var go in musicObjects)
        {
            var source = go.GetComponent<AudioSource>();
            Plugin.Log.LogInfo($"Tagged Music: {GetPath(go.transform)} | active: {go.activeInHierarchy} | " +
                $"AudioSource: {(source != null ? $"clip {source.clip?.name ?? "null"}, playing {source.isPlaying}" : "none")}");
        }
    }

    internal static void DumpEnableMusicInstances()
    {
        Plugin.Log.LogInfo("--- EnableMusic instances ---");
        // Passing true includes EnableMusic components on inactive objects.
        var instances = Object.FindObjectsOfType<EnableMusic>(true);

        if (instances.Length == 0)
        {
            Plugin.Log.LogInfo("No EnableMusic instances found");
            return;
        }

        foreach (var em in instances)
        {
            // music may be null. Both the path and the AudioSource lookup are guarded for that.
            var musicGo = em.music;
            var source = musicGo != null ? musicGo.GetComponent<AudioSource>() : null;
            Plugin.Log.LogInfo($"EnableMusic on {GetPath(em.transform)} | enable: {em.enable} | " +
                $"music: {(musicGo != null ? GetPath(musicGo.transform) : "null")} | " +
                $"AudioSource: {(source != null ? $"clip {source.clip?.name ?? "null"}, playing {source.isPlaying}" : "none")}");
        }
    }

    /// <summary>
    /// Same root-first slash path as LogoPatch.GetPath.
    /// </summary>
    static string GetPath(Transform t)
    {
        var path = t.name;
        while (t.parent != null)
        {
            t = t.parent;
            path = t.name + "/" + path;
        }
        return path;
    }
}
