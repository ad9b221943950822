// Stand-in for the Unity engine's BoxCollider: a box shape; it keeps its centre and size.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
    }
}
