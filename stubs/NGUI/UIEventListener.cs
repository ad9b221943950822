// Stand-in for NGUI's UIEventListener, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
}
