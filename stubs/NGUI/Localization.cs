// Stand-in for NGUI's Localization, written from the game's calls; it replaces NGUI. Get gives the
// loaded language's text for a key, or the key itself when the language has none. The languages are
// the file Resources/Localization (assets/Resources/Localization.*), a table of comma-separated
// values: a first row "KEY,<language>,<language>...", then a row for each key. The language is the
// one saved under "Language", else the first.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    static Dictionary<string, string> mDictionary;

    public static string Get(string key)
    {
        if (string.IsNullOrEmpty(key)) return key;
        if (mDictionary == null) Load();
        string value;
        return mDictionary.TryGetValue(key, out value) ? value : key;
    }

    static void Load()
    {
        mDictionary = new Dictionary<string, string>();
        var asset = Resources.Load<TextAsset>("Localization");
        if (asset == null) return;
        var lines = asset.text.Replace("\r\n", "\n").Split('\n');
        var header = ReadRow(lines[0]);
        int column = Mathf.Max(1, header.IndexOf(PlayerPrefs.GetString("Language", header.Count > 1 ? header[1] : "")));
        for (int i = 1; i < lines.Length; ++i)
        {
            var row = ReadRow(lines[i]);
            if (row.Count > column && row[0].Length > 0) mDictionary[row[0]] = row[column].Replace("\\n", "\n");
        }
    }

    /// <summary>The fields of one row; a field in double quotes may hold commas, and "" in it is a quote.</summary>
    static List<string> ReadRow(string line)
    {
        var fields = new List<string>();
        var sb = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; ++i)
        {
            char ch = line[i];
            if (quoted)
            {
                if (ch != '"') sb.Append(ch);
                else if (i + 1 < line.Length && line[i + 1] == '"') { sb.Append('"'); ++i; }
                else quoted = false;
            }
            else if (ch == '"') quoted = true;
            else if (ch == ',') { fields.Add(sb.ToString()); sb.Length = 0; }
            else sb.Append(ch);
        }
        fields.Add(sb.ToString());
        return fields;
    }
}
