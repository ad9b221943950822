// Stand-in for the Unity engine's Shader: a shader known by name; nothing is compiled or drawn.
namespace UnityEngine
{
    public sealed class Shader : Object
    {
        Shader() { }

        /// <summary>Every shader the game names is there, blank.</summary>
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }
}
