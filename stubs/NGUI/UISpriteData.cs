// Stand-in for NGUI's UISpriteData, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UISpriteData
{
}
