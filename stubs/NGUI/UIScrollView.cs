// Stand-in for NGUI's UIScrollView, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
}
