// Stand-in for NGUI's TweenRotation, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class TweenRotation : UITweener
{
}
