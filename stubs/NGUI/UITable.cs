// Stand-in for NGUI's UITable, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UITable : UIWidgetContainer
{
}
