// Stand-in for NGUI's Localization, written from the game's calls; it replaces NGUI. Get gives the
// loaded language's text for a key, or the key itself when the language has none.
using System.Collections.Generic;

public static class Localization
{
    static readonly Dictionary<string, string> mDictionary = new Dictionary<string, string>();

    public static string Get(string key)
    {
        if (string.IsNullOrEmpty(key)) return key;
        string value;
        return mDictionary.TryGetValue(key, out value) ? value : key;
    }
}
