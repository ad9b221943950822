// Stand-in for the Unity engine's RenderTextureReadWrite: the colour space of a render texture.
namespace UnityEngine
{
    public enum RenderTextureReadWrite
    {
        Default = 0,
        Linear = 1,
        sRGB = 2
    }
}
