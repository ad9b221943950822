// Stand-in for NGUI's UIPanel, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UIPanel : UIRect
{
}
