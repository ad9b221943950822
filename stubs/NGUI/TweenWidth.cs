// Stand-in for NGUI's TweenWidth, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class TweenWidth : UITweener
{
}
