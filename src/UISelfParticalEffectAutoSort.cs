using UnityEngine;

/// <summary>
/// Draws an effect's own renderer over the panel it is in, without touching its children.
/// </summary>
public class UISelfParticalEffectAutoSort : MonoBehaviour
{
    private void Start()
    {
        UIPanel panel = GetComponentInParent<UIPanel>();
        Renderer renderer = GetComponent<Renderer>();
        if (panel != null && renderer != null)
            renderer.sortingOrder = panel.depth + 1;
    }
}
