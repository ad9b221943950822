// Stand-in for the Unity engine's EventType: the kinds of GUI event that OnGUI is called for.
namespace UnityEngine
{
    public enum EventType
    {
        MouseDown = 0,
        MouseUp = 1,
        KeyDown = 4,
        KeyUp = 5,
        Repaint = 7,
        Layout = 8
    }
}
