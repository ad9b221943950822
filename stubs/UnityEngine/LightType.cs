// Stand-in for the Unity engine's LightType: the kinds of light.
namespace UnityEngine
{
    public enum LightType
    {
        Spot = 0,
        Directional = 1,
        Point = 2
    }
}
