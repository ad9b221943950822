// Stand-in for the Unity engine's BoxCollider: a box shape; it keeps its centre and size.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        internal override void CopyEngineState(Component source)
        {
            base.CopyEngineState(source);
            center = ((BoxCollider)source).center;
            size = ((BoxCollider)source).size;
        }
    }
}
