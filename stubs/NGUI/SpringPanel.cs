// Stand-in for NGUI's SpringPanel, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
}
