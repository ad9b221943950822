// Stand-in for NGUI's UITexture, written from the game's calls; it replaces NGUI. A widget that shows
// a whole texture, with its material and shader.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    Texture mTexture;
    Material mMaterial;
    Shader mShader;

    /// <summary>Whether the height follows the width by aspectRatio.</summary>
    public bool fixedAspect;

    public Texture mainTexture
    {
        get { return mTexture != null ? mTexture : mMaterial != null ? mMaterial.mainTexture : null; }
        set { mTexture = value; }
    }

    public Material material
    {
        get { return mMaterial; }
        set { mMaterial = value; }
    }

    public Shader shader
    {
        get { return mMaterial != null ? mMaterial.shader : mShader; }
        set
        {
            if (mMaterial != null) mMaterial.shader = value;
            else mShader = value;
        }
    }

    float mAspectRatio;

    /// <summary>Width over height: as set, else as the widget's size gives.</summary>
    public float aspectRatio
    {
        get { return mAspectRatio > 0f ? mAspectRatio : (float)width / height; }
        set { mAspectRatio = value; }
    }

    public override int width
    {
        get { return base.width; }
        set
        {
            float ratio = aspectRatio;
            base.width = value;
            if (fixedAspect) base.height = Mathf.RoundToInt(base.width / ratio);
        }
    }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        var tex = mainTexture;
        if (tex != null && tex.width > 0 && tex.height > 0) SetDimensions(tex.width, tex.height);
    }
}
