// Stand-in for NGUI's UIWidget, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UIWidget : UIRect
{
}
