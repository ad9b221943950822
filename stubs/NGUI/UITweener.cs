// Stand-in for NGUI's UITweener, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
}
