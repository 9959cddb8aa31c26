// Stand-in for the game's CSV reader: splits one line into its fields.
using System.Collections.Generic;
using System.Text;

public static class CSVReader
{
    // A comma inside quotes stays in its field; with unquote the quotes go and "" is one ".
    public static string[] SplitCsvLine(string line, bool unquote)
    {
        var fields = new List<string>();
        var field = new StringBuilder();
        var quoted = false;
        for (var i = 0; i < line.Length; i++)
        {
            var c = line[i];
            if (c == '"' && quoted && i + 1 < line.Length && line[i + 1] == '"')
            {
                field.Append(unquote ? "\"" : "\"\"");
                i++;
            }
            else if (c == '"')
            {
                quoted = !quoted;
                if (!unquote) field.Append(c);
            }
            else if (c == ',' && !quoted)
            {
                fields.Add(field.ToString());
                field.Clear();
            }
            else field.Append(c);
        }
        fields.Add(field.ToString());
        return fields.ToArray();
    }
}
