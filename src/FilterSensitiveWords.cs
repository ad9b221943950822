using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

/// <summary>
/// Finds the words players may not use (the list "txt/sensitivewords", one word a line) in a
/// text, ignoring case, and masks each with '*'.
/// </summary>
public static class FilterSensitiveWords
{
    private static readonly List<string> s_Words = new List<string>();

    /// <summary>Loads the list; the start calls it.</summary>
    public static void Init()
    {
        NormalAssetItem item = new NormalAssetItem("txt/sensitivewords");
        item.Load(() =>
        {
            s_Words.Clear();
            TextAsset text = item.AssetObj as TextAsset;
            if (text == null)
                return;
            foreach (string line in text.text.Split('\n'))
            {
                string word = line.Trim();
                if (word.Length > 0)
                    s_Words.Add(word);
            }
        });
    }

    /// <summary>
    /// True when the text has a listed word: word is the first one found, and every listed word
    /// in the text is masked.
    /// </summary>
    public static bool IsContainSensitiveWords(ref string text, out string word)
    {
        word = string.Empty;
        if (string.IsNullOrEmpty(text))
            return false;
        foreach (string sensitive in s_Words)
        {
            int at = text.IndexOf(sensitive, StringComparison.OrdinalIgnoreCase);
            if (at < 0)
                continue;
            if (word.Length == 0)
                word = sensitive;
            while (at >= 0)
            {
                text = text.Substring(0, at) + new string('*', sensitive.Length) + text.Substring(at + sensitive.Length);
                at = text.IndexOf(sensitive, at + sensitive.Length, StringComparison.OrdinalIgnoreCase);
            }
        }
        return word.Length > 0;
    }
}
