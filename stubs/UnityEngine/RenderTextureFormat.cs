// Stand-in for the Unity engine's RenderTextureFormat: the formats the game names.
namespace UnityEngine
{
    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Depth = 1,
        Default = 7
    }
}
