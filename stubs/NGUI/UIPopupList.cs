// Stand-in for NGUI's UIPopupList, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UIPopupList : UIWidgetContainer
{
}
