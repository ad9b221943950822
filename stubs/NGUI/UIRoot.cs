// Stand-in for NGUI's UIRoot, written from the game's calls; it replaces NGUI. The top of the UI: the
// virtual screen size (manualWidth x manualHeight) and which of its sides fits the real screen.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualWidth = 1280;
    public int manualHeight = 720;
    public bool fitWidth;
    public bool fitHeight = true;

    /// <summary>The UI's height in its own units on this screen.</summary>
    public int activeHeight
    {
        get
        {
            float aspect = (float)Screen.width / Screen.height;
            float byWidth = manualWidth / aspect;
            if (fitWidth && fitHeight) return Mathf.RoundToInt(Mathf.Max(byWidth, manualHeight));
            if (fitWidth) return Mathf.RoundToInt(byWidth);
            return manualHeight;
        }
    }
}
