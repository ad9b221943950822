// Stand-in for NGUI's TweenScale, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class TweenScale : UITweener
{
}
