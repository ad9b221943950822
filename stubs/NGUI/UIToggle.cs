// Stand-in for NGUI's UIToggle, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
}
