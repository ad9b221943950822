using UnityEngine;

/// <summary>
/// Turns its object from one set of local Euler angles to another while its children keep
/// upright, so that buttons set round it move along the circle.
/// </summary>
public class TweenCircleMove : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        Quaternion rotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
        transform.localRotation = rotation;
        Quaternion upright = Quaternion.Inverse(rotation);
        for (int i = 0; i < transform.childCount; ++i)
        {
            transform.GetChild(i).localRotation = upright;
        }
    }
}
