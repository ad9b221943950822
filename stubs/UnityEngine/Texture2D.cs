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

        /// <summary>Reads the screen (or RenderTexture.active) into the texture: nothing is drawn
        /// there, so the texture stays blank. A block outside either is an error, as in the engine.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            var target = RenderTexture.active;
            int w = target != null ? target.width : Screen.width, h = target != null ? target.height : Screen.height;
            if (source.xMin < 0 || source.yMin < 0 || source.xMax > w || source.yMax > h
                || destX < 0 || destY < 0 || destX + source.width > width || destY + source.height > height)
                Debug.LogError("Trying to read pixel out of bounds");
        }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            ReadPixels(source, destX, destY);
        }

        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            return true;
        }
    }
}
