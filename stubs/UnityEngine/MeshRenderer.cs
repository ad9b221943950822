// Stand-in for the Unity engine's MeshRenderer: draws a mesh; here it keeps the Renderer's values.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
