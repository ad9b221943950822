// Stand-in for NGUI's NGUITools, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public static class NGUITools
{
}
