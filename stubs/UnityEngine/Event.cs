// Stand-in for the Unity engine's Event: the GUI event that OnGUI is being called for.
namespace UnityEngine
{
    public sealed class Event
    {
        public static Event current { get; internal set; }

        public EventType type { get; set; }

        public KeyCode keyCode { get; set; }
    }
}
