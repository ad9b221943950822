// Stand-in for NGUI's UIWidgetContainer, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
