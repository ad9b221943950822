// Stand-in for NGUI's TypewriterEffect, written from the game's calls; it replaces NGUI, draws nothing.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
}
