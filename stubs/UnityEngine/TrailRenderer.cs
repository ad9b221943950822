// Stand-in for the Unity engine's TrailRenderer: draws a trail; here it keeps its values.
namespace UnityEngine
{
    public class TrailRenderer : Renderer
    {
        public float startWidth { get; set; } = 1f;

        public float endWidth { get; set; } = 1f;
    }
}
