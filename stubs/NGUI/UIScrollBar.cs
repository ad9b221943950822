// Stand-in for NGUI's UIScrollBar, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UIScrollBar : UIProgressBar
{
}
