// Stand-in for NGUI's UICenterOnChild, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
}
