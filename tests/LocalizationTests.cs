/*
 * Checks localization patch files. A CSV named patch- plus a language name inside
 * LocalizationPatches overrides LocalizedText.GetText for that language only, matching keys
 * without regard to case. A missing folder, an unknown language name or a line without a comma is
 * logged while loading goes on. Patches are read at load, so each test writes or moves files
 * before Game.Load and undoes them in finally.
 */
using System.IO;
using Xunit;
using static LocalizedText;

namespace Gacheak.Tests;

public class LocalizationTests
{
    static readonly string patches = Path.Combine(Game.Dir, "LocalizationPatches");

    [Fact]
    public void PatchFile_OverridesGetTextForItsLanguage()
    {
        var file = Path.Combine(patches, "patch-German.csv");
        // The key is lower case and the value is quoted around its comma, yet GREETING below gets
        // Hallo, Welt back whole.
        File.WriteAllText(file, "key,text\ngreeting,\"Hallo, Welt\"\n");
        try
        {
            Game.Load();
            // The table is set after loading, with texts ordered English, French, German, so an
            // unpatched German key such as FAREWELL falls back to the third entry.
            mainTable = new() { ["GREETING"] = ["Hello, world", "Bonjour", "Hallo"], ["FAREWELL"] = ["Bye", "Adieu", "Tschüss"] };

            Assert.Equal("Hallo, Welt", GetText("GREETING", language: Language.German));
            Assert.Equal("Tschüss", GetText("FAREWELL", Language.German));
            // English has no patch file, so the lower-case key still reaches the table's GREETING
            // text.
            Assert.Equal("Hello, world", GetText("greeting", Language.English));
            CURRENT_LANGUAGE = Language.German;
            // With no language argument, the current language, now German, selects the patched
            // text.
            Assert.Equal("Hallo, Welt", GetText("Greeting", true));
        }
        finally
        {
            CURRENT_LANGUAGE = Language.English;
            File.Delete(file);
        }
    }

    [Theory]
    [InlineData(null, null, "[Info:Gacheak] No LocalizationPatches directory found")]
    [InlineData("patch-Klingon.csv", "key,text\nhello,nuqneH\n", "[Warning:Gacheak] Could not parse language from patch file 'patch-Klingon.csv'")]
    [InlineData("patch-French.csv", "key,text\nlonely\nhello,Salut\n", "[Warning:Gacheak] Skipping malformed patch line in patch-French.csv: lonely")]
    public void BadPatches_AreLoggedAndSkipped(string? file, string? content, string expected)
    {
        // A null file stands for the missing-folder case, made by moving the folder aside and back
        // in finally.
        if (file == null) Directory.Move(patches, patches + ".away");
        else File.WriteAllText(Path.Combine(patches, file), content);
        try
        {
            var log = Game.Load();

            Assert.Contains(expected, log);
            // The English patch is still loaded, so one bad file does not stop the others, and
            // with no folder the plug-in still finishes loading.
            Assert.Contains(file == null ? "Plugin Gacheak is loaded" : "Loaded 0 overrides for English", log);
            // The malformed line is skipped while the next line still counts, giving one French
            // override.
            if (file == "patch-French.csv") Assert.Contains("Loaded 1 overrides for French", log);
        }
        finally
        {
            if (file == null) Directory.Move(patches + ".away", patches);
            else File.Delete(Path.Combine(patches, file));
        }
    }
}
