// Stand-in for the Unity engine's Sprite: a part of a texture; nothing is drawn.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        Sprite() { }

        public Texture2D texture { get; private set; }
    }
}
