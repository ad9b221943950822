// Stand-in for NGUI's TweenHeight, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class TweenHeight : UITweener
{
}
