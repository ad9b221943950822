// Stand-in for NGUI's UICamera, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UICamera : MonoBehaviour
{
}
