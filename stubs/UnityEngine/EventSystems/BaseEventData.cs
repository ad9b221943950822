// Stand-in for the Unity engine's BaseEventData: an event that the event system hands to handlers.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public bool used { get; private set; }

        public void Use() { used = true; }
    }
}
