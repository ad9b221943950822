// Stand-in for the Unity engine's PointerEventData: a pointer's press, click or drag, with its
// position and movement in screen pixels.
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }

        /// <summary>The movement since the last event, in screen pixels.</summary>
        public Vector2 delta { get; set; }
    }
}
