// Stand-in for NGUI's UITexture, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UITexture : UIBasicSprite
{
}
