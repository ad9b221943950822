// Stand-in for NGUI's UILabel, written from the game's calls; it replaces NGUI. A widget that shows
// text; its printed size is measured by NGUIText's plain metrics, as there is no font.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }

    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    [SerializeField] Effect mEffectStyle = Effect.None;
    [SerializeField] Color mEffectColor = Color.black;
    [SerializeField] bool mEncoding = true;
    [SerializeField] int mSpacingY;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set { mFontSize = Mathf.Clamp(value, 0, 256); }
    }

    public Effect effectStyle
    {
        get { return mEffectStyle; }
        set { mEffectStyle = value; }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { mEffectColor = value; }
    }

    /// <summary>Whether colour and style codes in the text are read as codes rather than shown.</summary>
    public bool supportEncoding
    {
        get { return mEncoding; }
        set { mEncoding = value; }
    }

    /// <summary>The text as printed: broken into lines at the label's width.</summary>
    public string processedText
    {
        get
        {
            UpdateNGUIText();
            return NGUIText.WrapText(mText);
        }
    }

    public Vector2 printedSize
    {
        get
        {
            return NGUIText.CalculatePrintedSize(processedText);
        }
    }

    /// <summary>Sets NGUIText's layout to this label's.</summary>
    public void UpdateNGUIText()
    {
        NGUIText.fontSize = mFontSize;
        NGUIText.spacingY = mSpacingY;
        NGUIText.finalLineHeight = mFontSize + mSpacingY;
        NGUIText.regionWidth = width;
        NGUIText.encoding = mEncoding;
    }

    /// <summary>Moves the vertices from the text's top-left to the label's own space, by its pivot;
    /// returns the offset.</summary>
    public Vector2 ApplyOffset(BetterList<Vector3> verts, int start)
    {
        var po = pivotOffset;
        var offset = new Vector2(-po.x * width, (1f - po.y) * height);
        for (int i = start; i < verts.size; ++i)
            verts.buffer[i] = new Vector3(verts.buffer[i].x + offset.x, verts.buffer[i].y + offset.y, verts.buffer[i].z);
        return offset;
    }
}
