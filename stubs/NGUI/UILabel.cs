// Stand-in for NGUI's UILabel, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UILabel : UIWidget
{
}
