// Stand-in for the Unity engine's UnityAction: the callbacks a UnityEvent calls.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
