// Stand-in for NGUI's UIButtonColor, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
}
