// Stand-in for NGUI's UICheckBox, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UICheckBox : MonoBehaviour
{
}
