// Stand-in for the game's text tables: the game's own text for an id, in each language.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public static class LocalizedText
{
    public enum Language
    {
        English, French, German, Spanish, Italian, Portuguese, Russian, Japanese, Korean, Chinese
    }

    // Keyed by upper-case id, one text per Language index.
    public static Dictionary<string, List<string>> mainTable = new();
    public static Dictionary<string, List<string>> dialogueTable = new();

    public static Language CURRENT_LANGUAGE = Language.English;

    // The flag's meaning is the game's own; the stand-in does not read it.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetText(string id, bool flag) => Lookup(id, CURRENT_LANGUAGE);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetText(string id, Language language) => Lookup(id, language);

    // The id itself stands for a text that the table lacks.
    static string Lookup(string id, Language language) =>
        mainTable != null && mainTable.TryGetValue(id.ToUpperInvariant(), out var texts) && (int)language < texts.Count
            ? texts[(int)language]
            : id;
}
