// Stand-in for the Unity engine's Canvas: the root of the engine's own UI; it keeps its values.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }

        public float scaleFactor { get; set; } = 1f;
    }
}
