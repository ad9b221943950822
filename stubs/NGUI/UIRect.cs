// Stand-in for NGUI's UIRect, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
}
