// Stand-in for NGUI's UIProgressBar, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
}
