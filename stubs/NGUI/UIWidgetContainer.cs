// Stand-in for NGUI's UIWidgetContainer, written from the game's calls; it replaces NGUI. The base of
// NGUI's controls (buttons, toggles, bars, grids).
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
