// Stand-in for the Unity engine's Light: a light that keeps the values set on it; nothing is lit.
namespace UnityEngine
{
    public sealed class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public float intensity { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
    }
}
