/*
 * Checks that the plug-in swaps game audio for files from its asset folder. SFX_Instance.GetClip
 * returns a replacement for matching names, and scene music sources get a custom clip once their
 * scene is active. A missing, unsupported or undecodable file is logged, and the game's own clip
 * is kept. Each test starts from Game.Load.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Gacheak.Tests;

public class AudioTests
{
    /// <summary>
    /// Every game clip is this one object, so Assert.Same against it shows that nothing was
    /// swapped.
    /// </summary>
    static readonly AudioClip own = new() { name = "own" };

    static SFX_Instance Sfx(string name) => new() { name = name, clip = own };

    static AudioSource Source(string name)
    {
        var source = Game.Make<AudioSource>(name);
        source.clip = own;
        return source;
    }

    [Fact]
    public void SfxInstances_GetTheirSwappedClips()
    {
        Game.Load();

        // The swap named with a trailing star covers button 2 as well, while Football has no swap
        // file and keeps the game clip.
        Assert.Equal("spank-dribble", Sfx("SFXI Impact Basketball").GetClip().name);
        Assert.Equal("woo", Sfx("SFXI UI Titlescreen button 2").GetClip().name);
        Assert.Same(own, Sfx("SFXI Impact Football").GetClip());
    }

    [Fact]
    public void TitleScene_PlaysTheCustomMusic()
    {
        Game.Load();
        SceneManager.LoadScene("Title");
        var title = Source("Music Title");
        var loop = Source("Music Title Loop");
        // The loop source is inactive yet still gets the title clip, as the Assert.Same below
        // shows, while Ambience is not a swapped name.
        loop.gameObject.SetActive(false);
        var ambience = Source("Ambience");
        Game.Frame();

        Assert.Equal("title-music", title.clip.name);
        Assert.True(title.isPlaying);
        Assert.Same(title.clip, loop.clip);
        Assert.Same(own, ambience.clip);
    }

    [Fact]
    public void Music_IsSwappedOnlyInItsScene_AndWhenItsSceneIsAlreadyActive()
    {
        Game.Load();
        // Music Title in the Credits scene keeps its clip, so the swap depends on the scene as
        // well as on the object's name.
        SceneManager.LoadScene("Credits");
        var credits = Source("Music Title");
        Game.Frame();
        Assert.Same(own, credits.clip);

        SceneManager.LoadScene("Title");
        var title = Source("Music Title");
        Game.Frame();
        // Putting the game clip back makes the next assertion prove that the new load, not the
        // earlier frame, set title-music.
        title.clip = own;
        // The plug-in loaded now finds Title active once its clip is ready.
        Game.Load();
        Assert.Equal("title-music", title.clip.name);
    }

    [Theory]
    [InlineData("Sfx/none.wav", null, "[Warning:Gacheak] Audio file not found")]
    [InlineData("Sfx/test.flac", "fLaC", "[Error:Gacheak] Unsupported audio file extension '.flac' for Sfx/test.flac")]
    [InlineData("Sfx/test.wav", "not a wave", "[Error:Gacheak] Failed to load Sfx/test.wav")]
    public void FailedLoad_IsLoggedAndKeepsTheGameClip(string file, string? content, string expected)
    {
        Game.Load();
        var path = Path.Combine(Game.Dir, file);
        // A null content leaves the file absent for the not-found case, and the finally block
        // deletes any written file so later loads see the usual folder.
        if (content != null) File.WriteAllText(path, content);
        try
        {
            var log = Game.Capture(() =>
            {
                // Patch is started by hand as a coroutine, and one frame is run inside Capture so
                // the log holds its messages.
                Game.Plugin!.StartCoroutine(SfxPatcher.Patch("SFXI Test", file));
                Engine.RunFrame();
            });

            Assert.Contains(expected, log);
            Assert.Contains("FAILED to load SFX swap for 'SFXI Test'", log);
            Assert.Same(own, Sfx("SFXI Test").GetClip());
        }
        finally
        {
            File.Delete(path);
        }
    }
}
