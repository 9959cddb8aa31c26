/*
 * Loads logo.png from the plugin folder as a sprite once, then on every scene load puts it on the
 * main menu's logo and shadow images. TrySwap filters images cheaply by object name, and
 * TrySwapSingle confirms the full hierarchy path before assigning.
 */
using System.IO;
using UnityEngine.UI;
using Gacheak.Utils;
using UnityEngine.SceneManagement;
using UnityEngine;

namespace Gacheak.Patches;

internal static class LogoPatch
{
    const string LogoPath = "MainMenu/Canvas/MainPage/Logo/Logo";
    const string ShadowPath = "MainMenu/Canvas/MainPage/Logo/Shadow";
    private static Sprite? customLogoSprite;

    /// <summary>
    /// If the file is missing or fails to decode, this returns before subscribing to sceneLoaded,
    /// so no swapping ever happens.
    /// </summary>
    internal static void HookIn()
    {
        var logoPath = Path.Combine(Plugin.AssetDir, "logo.png");
        if (!File.Exists(logoPath))
        {
            Plugin.Log.LogWarning($"Logo file not found: {logoPath}");
            return;
        }

        // Load PNG in as sprite
        var bytes = File.ReadAllBytes(logoPath);
        // The 2x2 size is only a starting point, because LoadImage resizes the texture to the
        // decoded image.
        var tex = new Texture2D(2, 2);
        if (!ImageConversion.LoadImage(tex, bytes))
        {
            Plugin.Log.LogError("Failed to decode logo.png");
            return;
        }
        // Uses the whole texture, with the pivot at its centre.
        customLogoSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        Plugin.Log.LogInfo("Custom logo sprite loaded");

        // Runs every time any scene loads
        SceneManager.sceneLoaded += (_, _) => TrySwap();
    }

    static void TrySwap()
    {
        if (customLogoSprite == null) return;

        // FindObjectsOfTypeAll includes inactive objects, so the images are swapped even while
        // hidden.
        var images = Resources.FindObjectsOfTypeAll<Image>();
        foreach (var img in images)
        {
            var name = img.gameObject.name;
            if (name != "Logo" && name != "Shadow") continue;
            TrySwapSingle(img);
        }
    }

    static void TrySwapSingle(Image img)
    {
        if (customLogoSprite == null) return;

        var path = GetPath(img.transform);
        if (path != LogoPath && path != ShadowPath) return;
        if (img.sprite == customLogoSprite) return; // already swapped

        img.sprite = customLogoSprite;
        Plugin.Log.LogInfo($"Swapped sprite on {path}, hidden until reveal delay elapses");
    }

    /// <summary>
    /// Builds a root-first slash path such as "MainMenu/Canvas/MainPage/Logo/Logo". The scene name
    /// is not included.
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
