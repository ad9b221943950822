// Stand-in for the Unity engine's RaycastHit: where a ray met a collider.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }

        public float distance { get; internal set; }

        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }
}
