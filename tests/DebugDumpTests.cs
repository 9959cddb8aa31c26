/*
 * Drives the plug-in's F10 debug dump. Pressing F10 in a frame writes the active scene's hierarchy
 * to a text file named after the scene and frame count, and logs TMP_Text objects, audio sources,
 * objects tagged Music and EnableMusic switches. It also writes the current language's
 * localization tables as CSV files into the asset folder. Each test builds objects with Game.Make
 * in a freshly loaded scene, runs a plain frame and then the F10 frame, and reads the file or the
 * returned log. Shared statics (the tables, CURRENT_LANGUAGE, Engine.tags) are restored in
 * finally.
 */
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static LocalizedText;

namespace Gacheak.Tests;

public class DebugDumpTests
{
    [Fact]
    public void F10_WritesTheSceneTree()
    {
        Game.Load();
        SceneManager.LoadScene("Menu");
        var canvas = Game.Make<Canvas>("Canvas", null, typeof(RectTransform));
        var logo = Game.Make<Image>("Logo", canvas.gameObject, typeof(RectTransform), typeof(CanvasRenderer));
        logo.gameObject.SetActive(false);
        logo.canvasRenderer.SetAlpha(0.5f);
        Game.Make<SpriteRenderer>("Cloud");
        Game.Frame();
        Game.Frame(KeyCode.F10);

        // The expected name uses Time.frameCount read after the F10 frame, so it relies on the
        // dump having used that same count.
        var dump = File.ReadAllText(Path.Combine(Game.Dir, $"scene-dump-Menu-{Time.frameCount}.txt"));
        Assert.Contains("--- Hierarchy of scene 'Menu' at t=", dump);
        // Each object line shows two active flags and the component types it holds, with the
        // RectTransform standing where the Transform would be. Component lines sit two spaces
        // deeper than their object, and children two more.
        Assert.Contains("\nCanvas [active=True/True] [RectTransform, Canvas]\n" +
            "  RectTransform: anchoredPosition=(0.00, 0.00) sizeDelta=(0.00, 0.00) localScale=(1.00, 1.00, 1.00)\n" +
            "  Canvas: enabled=True renderMode=ScreenSpaceOverlay\n" +
            "  Logo [active=False/False] [RectTransform, CanvasRenderer, Image]\n", dump);
        // Logo is inactive yet dumped with its components. The 0.5 alpha set through
        // canvasRenderer shows both on the CanvasRenderer line and on the Image line.
        Assert.Contains("\n    CanvasRenderer: cull=False alpha=0.50\n    Image: enabled=True sprite=null color=", dump);
        Assert.Contains(" canvasRenderer.cull=False alpha=0.50\nCloud [active=True/True] [Transform, SpriteRenderer]\n" +
            "  SpriteRenderer: enabled=True sprite=null color=", dump);
    }

    [Fact]
    public void F10_LogsTextsAndMusic()
    {
        Game.Load();
        SceneManager.LoadScene("Airport");
        // A plain root object, so the logged paths read Airport/Gate and Airport/Music Airport.
        var airport = new GameObject("Airport");
        Game.Make<TMP_Text>("Gate", airport).text = "Gate 3";
        var music = Game.Make<AudioSource>("Music Airport", airport);
        music.gameObject.SetActive(false);
        music.gameObject.tag = "Music";
        var enableMusic = Game.Make<EnableMusic>("Switch", airport);
        enableMusic.music = music.gameObject;
        // Music must be in Engine.tags, or the stub's FindGameObjectsWithTag throws instead of
        // searching.
        Engine.tags.Add("Music");
        try
        {
            Game.Frame();
            // Reactivated before F10 because the tag lookup skips inactive objects, and by then
            // its clip shows as airport-music and playing.
            music.gameObject.SetActive(true);
            var log = Game.Frame(KeyCode.F10);

            Assert.Contains("Airport/Gate | text: \"Gate 3\"", log);
            Assert.Contains("--- 1 TMP_Text found ---", log);
            Assert.Contains("AudioSource on Airport/Music Airport | clip: airport-music | playing: True | loop: False | scripts: \n", log);
            Assert.Contains("Tagged Music: Airport/Music Airport | active: True | AudioSource: clip airport-music, playing True", log);
            Assert.Contains("EnableMusic on Airport/Switch | enable: False | music: Airport/Music Airport | AudioSource: clip airport-music, playing True", log);
        }
        finally
        {
            Engine.tags.Remove("Music");
        }
    }

    [Fact]
    public void F10_WritesTheCurrentLanguagesTables()
    {
        Game.Load();
        // List positions follow the language, English first and French second. UNTRANSLATED has an
        // empty list and is left out of the CSV rather than failing the dump.
        mainTable = new() { ["GREETING"] = ["Hello, \"world\"", "Bonjour"], ["UNTRANSLATED"] = [] };
        dialogueTable = new() { ["BYE"] = ["Bye", "Adieu"] };
        CURRENT_LANGUAGE = Language.French;
        try
        {
            Game.Frame(KeyCode.F10);

            // Rows are joined by a bare newline, with none after the last row.
            Assert.Equal("key,text\nGREETING,Bonjour", File.ReadAllText(Path.Combine(Game.Dir, "translation-main-French.csv")));
            Assert.Equal("key,text\nBYE,Adieu", File.ReadAllText(Path.Combine(Game.Dir, "translation-dialogue-French.csv")));
            CURRENT_LANGUAGE = Language.English;
            Game.Frame(KeyCode.F10);
            // A value with a comma or quote is quoted with its inner quotes doubled, so Hello,
            // "world" becomes "Hello, ""world""".
            Assert.Equal("key,text\nGREETING,\"Hello, \"\"world\"\"\"", File.ReadAllText(Path.Combine(Game.Dir, "translation-main-English.csv")));
        }
        finally
        {
            // CURRENT_LANGUAGE is static and read by other tests, so English is restored even when
            // an assertion fails.
            CURRENT_LANGUAGE = Language.English;
        }
    }

    [Fact]
    public void F10_LogsWhatItDoesNotFind()
    {
        Game.Load();
        SceneManager.LoadScene("Empty");
        // Airport exists but is inactive, so a lookup that skips inactive objects reports it as
        // not found.
        new GameObject("Airport").SetActive(false);
        var table = mainTable;
        // With the main table null, the dump warns and skips it, yet the dialogue table is still
        // dumped.
        mainTable = null!;
        try
        {
            var log = Game.Frame(KeyCode.F10);

            Assert.Contains("[Warning:Gacheak] Airport GameObject not found", log);
            Assert.Contains("[Warning:Gacheak] Music tag not defined or lookup failed", log);
            Assert.Contains("[Info:Gacheak] No EnableMusic instances found", log);
            Assert.Contains("[Warning:Gacheak] main table is null, skipping dump", log);
            Assert.Contains("entries from dialogue table", log);
            // Once the tag is defined, the lookup succeeds but finds nothing, giving an info line
            // in place of the warning.
            Engine.tags.Add("Music");
            Assert.Contains("[Info:Gacheak] No objects tagged Music found", Game.Frame(KeyCode.F10));
        }
        finally
        {
            mainTable = table;
            Engine.tags.Remove("Music");
        }
    }
}
