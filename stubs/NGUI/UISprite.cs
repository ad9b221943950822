// Stand-in for NGUI's UISprite, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UISprite : UIBasicSprite
{
}
