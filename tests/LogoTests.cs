/*
 * Checks the custom logo. After loading, the Images named Logo and Shadow under
 * MainMenu/Canvas/MainPage/Logo share one sprite made from logo.png, while a Logo elsewhere is
 * left alone. A missing or undecodable logo.png is logged, no logo is hooked, and the plug-in
 * still loads.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Gacheak.Tests;

public class LogoTests
{
    [Fact]
    public void MainMenu_ShowsTheCustomLogoOnItsTwoImages()
    {
        Game.Load();
        SceneManager.LoadScene("MainMenu");
        var parent = new GameObject("MainMenu");
        foreach (var name in new[] { "Canvas", "MainPage", "Logo" })
            parent = Game.Make<Transform>(name, parent).gameObject;
        var logo = Game.Make<Image>("Logo", parent);
        var shadow = Game.Make<Image>("Shadow", parent);
        // Same name under another root, showing that the match depends on the whole path.
        var other = Game.Make<Image>("Logo", new GameObject("Credits"));
        Game.Frame();

        // The shipped placeholder is 4 by 2 pixels.
        Assert.Equal(4, logo.sprite.texture.width);
        // The sprite's rect spans the whole texture, so its height equals the texture's 2 pixels.
        Assert.Equal(2, logo.sprite.rect.height);
        Assert.Same(logo.sprite, shadow.sprite);
        Assert.Null(other.sprite);
    }

    [Theory]
    [InlineData(null, "[Warning:Gacheak] Logo file not found")]
    [InlineData("no png", "[Error:Gacheak] Failed to decode logo.png")]
    public void BadLogo_IsLoggedAndNotHooked(string? content, string expected)
    {
        var path = Path.Combine(Game.Dir, "logo.png");
        // The shipped logo is moved aside here and restored in finally, since the other tests rely
        // on it.
        File.Move(path, path + ".kept");
        try
        {
            if (content != null) File.WriteAllText(path, content);
            var log = Game.Load();

            Assert.Contains(expected, log);
            Assert.DoesNotContain("Custom logo sprite loaded", log);
            Assert.Contains("Plugin Gacheak is loaded", log);
        }
        finally
        {
            File.Delete(path);
            File.Move(path + ".kept", path);
        }
    }
}
