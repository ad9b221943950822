// Stand-in for NGUI's NGUIMath, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public static class NGUIMath
{
}
