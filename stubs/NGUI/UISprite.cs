// Stand-in for NGUI's UISprite, written from the game's calls; it replaces NGUI. A widget that shows
// one sprite of an atlas, by name.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    [SerializeField] string mSpriteName;
    UIAtlas mAtlas;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public float pixelSize { get { return mAtlas != null ? mAtlas.pixelSize : 1f; } }

    /// <summary>The sprite's data in its atlas; the art is not shipped, so without an atlas that holds
    /// it this is a blank sprite of the name.</summary>
    public UISpriteData GetAtlasSprite()
    {
        if (mAtlas != null) return mAtlas.GetSprite(mSpriteName);
        return string.IsNullOrEmpty(mSpriteName) ? null : new UISpriteData { name = mSpriteName };
    }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        var sp = GetAtlasSprite();
        if (sp == null) return;
        int w = Mathf.RoundToInt(pixelSize * (sp.width + sp.paddingLeft + sp.paddingRight));
        int h = Mathf.RoundToInt(pixelSize * (sp.height + sp.paddingTop + sp.paddingBottom));
        if (w > 0 && h > 0) SetDimensions(w, h);
    }
}
