// Stand-in for NGUI's NGUIText, written from the game's calls; it replaces NGUI. The text layout of
// the label last prepared (UILabel.UpdateNGUIText). There is no font here: a glyph is as wide as the
// font size, or half of it for a narrow (ASCII) one, and a line is as high as the font size.
using System.Text;
using UnityEngine;

public static class NGUIText
{
    public static int fontSize = 16;
    public static float spacingY;
    public static float finalLineHeight = 16f;
    public static int regionWidth = 1000000;
    public static bool encoding = true;

    public static float GlyphWidth(char ch) { return ch < 0x80 ? fontSize * 0.5f : fontSize; }

    /// <summary>Removes the colour and style codes ([ff0000], [-], [b], [/b], ...) from the text.</summary>
    public static string StripSymbols(string text)
    {
        if (text == null) return null;
        var sb = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length; )
        {
            int skip = SymbolLength(text, i);
            if (skip > 0) { i += skip; continue; }
            sb.Append(text[i++]);
        }
        return sb.ToString();
    }

    /// <summary>The length of the colour or style code that starts at index, or 0.</summary>
    public static int SymbolLength(string text, int index)
    {
        if (text[index] != '[') return 0;
        int end = text.IndexOf(']', index);
        if (end < 0) return 0;
        var code = text.Substring(index + 1, end - index - 1);
        switch (code)
        {
            case "-": case "b": case "/b": case "i": case "/i": case "u": case "/u": case "s": case "/s":
            case "sub": case "/sub": case "sup": case "/sup": case "c": case "/c": case "/url":
                return end - index + 1;
        }
        if (code.StartsWith("url=")) return end - index + 1;
        if (code.Length != 6 && code.Length != 8) return 0;
        foreach (char ch in code)
            if (!System.Uri.IsHexDigit(ch)) return 0;
        return end - index + 1;
    }

    /// <summary>Breaks the text into lines no wider than regionWidth.</summary>
    public static string WrapText(string text)
    {
        if (string.IsNullOrEmpty(text)) return text ?? string.Empty;
        var sb = new StringBuilder(text.Length);
        float x = 0f;
        for (int i = 0; i < text.Length; )
        {
            int skip = encoding ? SymbolLength(text, i) : 0;
            if (skip > 0) { sb.Append(text, i, skip); i += skip; continue; }
            char ch = text[i++];
            if (ch == '\n') { x = 0f; sb.Append(ch); continue; }
            float w = GlyphWidth(ch);
            if (x > 0f && x + w > regionWidth) { sb.Append('\n'); x = 0f; }
            sb.Append(ch);
            x += w;
        }
        return sb.ToString();
    }

    /// <summary>The size that the text takes when printed.</summary>
    public static Vector2 CalculatePrintedSize(string text)
    {
        if (string.IsNullOrEmpty(text)) return Vector2.zero;
        float x = 0f, maxX = 0f;
        int lines = 1;
        for (int i = 0; i < text.Length; )
        {
            int skip = encoding ? SymbolLength(text, i) : 0;
            if (skip > 0) { i += skip; continue; }
            char ch = text[i++];
            if (ch == '\n') { ++lines; x = 0f; continue; }
            x += GlyphWidth(ch);
            maxX = Mathf.Max(maxX, x);
        }
        return new Vector2(maxX, lines * finalLineHeight - spacingY);
    }

    /// <summary>Two vertices for each printed character, its bottom-left and top-right corners, from
    /// the top-left of the text; indices gets the character's index in the text.</summary>
    public static void PrintExactCharacterPositions(string text, BetterList<Vector3> verts, BetterList<int> indices)
    {
        if (string.IsNullOrEmpty(text)) return;
        float x = 0f, y = 0f;
        for (int i = 0; i < text.Length; )
        {
            int skip = encoding ? SymbolLength(text, i) : 0;
            if (skip > 0) { i += skip; continue; }
            char ch = text[i];
            if (ch == '\n') { x = 0f; y += finalLineHeight; ++i; continue; }
            float w = GlyphWidth(ch);
            verts.Add(new Vector3(x, -y - fontSize));
            verts.Add(new Vector3(x + w, -y));
            indices.Add(i);
            x += w;
            ++i;
        }
    }
}
