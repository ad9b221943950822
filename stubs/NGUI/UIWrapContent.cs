// Stand-in for NGUI's UIWrapContent, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
}
