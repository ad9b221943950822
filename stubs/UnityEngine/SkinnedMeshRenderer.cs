// Stand-in for the Unity engine's SkinnedMeshRenderer: draws a skinned mesh; here it keeps its values.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones { get; set; } = new Transform[0];
    }
}
