// Stand-in for NGUI's UIDragScrollView, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
