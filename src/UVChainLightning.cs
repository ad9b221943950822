using UnityEngine;

/// <summary>
/// A bolt of lightning drawn between two points: each frame the bolt stands at start, faces
/// target and is stretched along its length to reach it.
/// </summary>
public class UVChainLightning : MonoBehaviour
{
    public Transform start;
    public Transform target;

    private void LateUpdate()
    {
        if (start == null || target == null)
        {
            return;
        }
        Vector3 from = start.position;
        Vector3 to = target.position;
        transform.position = from;
        if (to != from)
        {
            transform.LookAt(to);
        }
        Vector3 scale = transform.localScale;
        scale.z = Vector3.Distance(from, to);
        transform.localScale = scale;
    }
}
