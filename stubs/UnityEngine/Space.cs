// Stand-in for the Unity engine's Space: whether a move or turn is in world or local axes.
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }
}
