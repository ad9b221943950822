// Stand-in for NGUI's UIRoot, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
