// Stand-in for NGUI's TweenAlpha, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class TweenAlpha : UITweener
{
}
