// Stand-in for NGUI's UIGrid, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
}
