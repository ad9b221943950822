// Stand-in for NGUI's UIButtonScale, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}
