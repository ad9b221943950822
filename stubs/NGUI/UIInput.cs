// Stand-in for NGUI's UIInput, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UIInput : MonoBehaviour
{
}
