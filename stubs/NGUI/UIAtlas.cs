// Stand-in for NGUI's UIAtlas, written from the game's calls; it replaces NGUI. The sprites of one
// texture; the art is not shipped, so a sprite it lacks is a blank one of that name.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();
    public float pixelSize = 1f;

    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (var s in spriteList)
            if (s.name == name) return s;
        return new UISpriteData { name = name };
    }
}
