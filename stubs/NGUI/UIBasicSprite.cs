// Stand-in for NGUI's UIBasicSprite, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
}
