// Stand-in for NGUI's UIButton, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UIButton : UIButtonColor
{
}
