// Stand-in for NGUI's UISlider, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UISlider : UIProgressBar
{
}
