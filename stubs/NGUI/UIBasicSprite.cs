// Stand-in for NGUI's UIBasicSprite, written from the game's calls; it replaces NGUI. The base of
// sprites and textures: how much of the image is filled.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    [SerializeField] protected float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}
