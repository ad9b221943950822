// Stand-in for the Unity engine's TrailRenderer: draws a trail; here it keeps its values.
namespace UnityEngine
{
    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;

        public void Clear() { }
    }
}
