// Stand-in for NGUI's TweenPosition, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class TweenPosition : UITweener
{
}
