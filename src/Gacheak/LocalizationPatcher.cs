/*
 * Loads per-language text overrides from CSV files and substitutes them into the game's two
 * GetText lookups through Harmony postfixes, and can also dump the game's current tables back out
 * as CSV. Load fills a static map that TryGetOverride reads on every lookup, so overrides apply
 * only after Load has run; before that, or for unlisted keys, the game's own text is kept. Keys
 * are upper-cased both when stored and when looked up, so matching ignores case. Dumps use the
 * same key,text layout the loader reads.
 */
using BepInEx.Logging;
using HarmonyLib;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// These two patch the only String lookup methods. I believe all other methods resolve through these methods, hopefully.
//
// This uses the files `LocalizationPatches/patch-<Language>.csv` placed in the DLL's root directory (all paths relative to that directory)
namespace Gacheak;

internal static class LocalizationPatcher
{
    /// <summary>
    /// Language to (upper-cased key to replacement text). Load and LoadPatchFile write it, and
    /// TryGetOverride reads it from the patches.
    /// </summary>
    static readonly Dictionary<LocalizedText.Language, Dictionary<string, string>> overridesByLanguage = [];

    // Called during Awake's initialization
    internal static void Load()
    {
        // Clearing first means a second Load drops languages whose files were removed instead of
        // keeping stale tables.
        overridesByLanguage.Clear();

        var dir = Path.Combine(Plugin.AssetDir, "LocalizationPatches");
        if (!Directory.Exists(dir))
        {
            Plugin.Log.LogInfo($"No LocalizationPatches directory found at {dir}, skipping");
            return;
        }

        // Each file covers one language. If two files parse to the same language, the one GetFiles
        // returns later replaces the earlier table whole.
        foreach (var file in Directory.GetFiles(dir, "patch-*.csv"))
        {
            LoadPatchFile(file);
        }
        Plugin.Log.LogInfo($"Loaded localization patches for {overridesByLanguage.Count} language(s)");
    }

    static void LoadPatchFile(string filePath)
    {
        var filename = Path.GetFileNameWithoutExtension(filePath);
        // For example, "patch-English" gives "English". The search pattern guarantees the prefix,
        // so Substring cannot run past the name.
        var languageName = filename.Substring("patch-".Length);

        // This overload of Enum.TryParse is case-sensitive and also accepts numeric text, so
        // "patch-2" parses to the enum value 2.
        if (!Enum.TryParse<LocalizedText.Language>(languageName, out var language))
        {
            Plugin.Log.LogWarning($"Could not parse language from patch file '{Path.GetFileName(filePath)}'");
            return;
        }

        var overrides = new Dictionary<string, string>();
        var lines = File.ReadAllLines(filePath);
        var loaded = 0;

        // The first line is always treated as a header and skipped, whatever it holds.
        foreach (var line in lines.Skip(1))
        {
            if (string.IsNullOrWhiteSpace(line)) continue;

            var parts = CSVReader.SplitCsvLine(line, true);
            // Lines with fewer than two fields are logged and skipped. Fields after the second are
            // ignored.
            if (parts.Length < 2)
            {
                Plugin.Log.LogWarning($"Skipping malformed patch line in {Path.GetFileName(filePath)}: {line}");
                continue;
            }

            // A repeated key overwrites the earlier one, but loaded still counts both lines.
            overrides[parts[0].ToUpperInvariant()] = parts[1];
            loaded++;
        }

        overridesByLanguage[language] = overrides;
        Plugin.Log.LogInfo($"Loaded {loaded} overrides for {language} from {Path.GetFileName(filePath)}");
    }

    internal static void DumpLanguage(LocalizedText.Language language)
    {
        DumpTable(LocalizedText.mainTable, "main", language);
        DumpTable(LocalizedText.dialogueTable, "dialogue", language);
    }

    static void DumpTable(
        Dictionary<string, List<string>>? table,
        string tableName, LocalizedText.Language language)
    {
        if (table is null)
        {
            Plugin.Log.LogWarning($"{tableName} table is null, skipping dump");
            return;
        }

        // The enum's integer value picks the column. For a language with value 2, atLanguage[2] is
        // read. Keys whose list is too short are skipped instead of throwing.
        var languageIndex = (int)language;
        // This header and column order match what LoadPatchFile expects, so a dump renamed to
        // patch-<Language>.csv loads back.
        var rows = new List<string> { "key,text" };

        foreach (var (key, atLanguage) in table)
        {
            if (languageIndex >= atLanguage.Count) continue;

            var text = atLanguage[languageIndex];
            rows.Add($"{CsvEscape(key)},{CsvEscape(text)}");
        }

        var outputPath = Path.Combine(Plugin.AssetDir, $"translation-{tableName}-{language}.csv");
        Plugin.Log.LogInfo($"Writing localization dump to {outputPath}");
        // Overwrites any earlier dump for this table and language. Rows are joined by "\n" with no
        // trailing newline.
        File.WriteAllText(outputPath, string.Join("\n", rows));
        // Subtracting 1 leaves out the header row.
        Plugin.Log.LogInfo($"Dumped {rows.Count - 1} entries from {tableName} table for {language} to {outputPath}");
    }

    /// <summary>
    /// Returns false with result null when the language has no table or the key is absent.
    /// </summary>
    internal static bool TryGetOverride(string id, LocalizedText.Language language, out string? result)
    {
        result = null;
        return overridesByLanguage.TryGetValue(language, out var map)
            && map.TryGetValue(id.ToUpperInvariant(), out result);
    }

    /// <summary>
    /// Quotes only fields holding a comma, quote or newline, and doubles inner quotes. For example,
    /// say "hi", ok becomes "say ""hi"", ok".
    /// </summary>
    static string CsvEscape(string s)
    {
        if (s.Contains(',') || s.Contains('"') || s.Contains('\n'))
            return "\"" + s.Replace("\"", "\"\"") + "\"";
        return s;
    }
}

// The game views the strings as a tuple of (key: string, values per Language: string[])
[HarmonyPatch(typeof(LocalizedText), "GetText", [typeof(string), typeof(bool)])]
static class LocalizedTextPatch
{
    /// <summary>
    /// Runs after the original GetText and replaces its result only when an override exists for the
    /// current language.
    /// </summary>
    [HarmonyPostfix]
    static void Postfix(string id, ref string __result)
    {
        if (LocalizationPatcher.TryGetOverride(id, LocalizedText.CURRENT_LANGUAGE, out var overridden))
            __result = overridden!;
    }
}

/// <summary>
/// Same as above, but for the overload that takes an explicit language. It uses that argument
/// instead of the current language.
/// </summary>
[HarmonyPatch(typeof(LocalizedText), "GetText", [typeof(string), typeof(LocalizedText.Language)])]
static class LocalizedTextForLanguagePatch
{
    [HarmonyPostfix]
    static void Postfix(string id, LocalizedText.Language language, ref string __result)
    {
        if (LocalizationPatcher.TryGetOverride(id, language, out var overridden))
            __result = overridden!;
    }
}
