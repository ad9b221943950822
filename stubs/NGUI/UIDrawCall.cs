// Stand-in for NGUI's UIDrawCall, written from the game's calls; it replaces NGUI. Nothing is drawn,
// so no widget ever has one; the type is here for the code that asks for it.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
    public Material dynamicMaterial;
}
