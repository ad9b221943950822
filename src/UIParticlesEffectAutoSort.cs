using UnityEngine;

/// <summary>
/// Draws a particle effect put in a window over the window's panel: its renderers (and its
/// children's) take the order just above the panel's depth.
/// </summary>
public class UIParticlesEffectAutoSort : MonoBehaviour
{
    private void Start()
    {
        UIPanel panel = GetComponentInParent<UIPanel>();
        if (panel == null)
            return;
        foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true))
            renderer.sortingOrder = panel.depth + 1;
    }
}
