// Stand-in for NGUI's TweenTransform, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class TweenTransform : UITweener
{
}
