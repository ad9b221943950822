// Stand-in for the Unity engine's Texture2D: an image that keeps its size, format and pixels
// (kept as set; nothing is drawn or decoded).
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        internal Texture2D() : this(2, 2) { }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
        }

        public TextureFormat format { get; private set; }

        public void Apply() { }

        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            return true;
        }
    }
}
