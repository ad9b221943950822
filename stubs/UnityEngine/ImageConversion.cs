// Stand-in for the Unity engine's ImageConversion: LoadImage takes a PNG or JPEG file's size into
// a texture (its pixels are not decoded: nothing is drawn).
namespace UnityEngine
{
    public static class ImageConversion
    {
        /// <summary>Sizes the texture to the image; false, and the texture unchanged, when the
        /// bytes are not a PNG or JPEG image.</summary>
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            if (data == null) return false;
            int w, h;
            if (!PngSize(data, out w, out h) && !JpegSize(data, out w, out h)) return false;
            tex.Resize(w, h);
            return true;
        }

        static bool PngSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d.Length < 24 || d[0] != 0x89 || d[1] != 'P' || d[2] != 'N' || d[3] != 'G') return false;
            w = BigEndian(d, 16, 4);
            h = BigEndian(d, 20, 4);
            return true;
        }

        /// <summary>The size in the first start-of-frame segment of a JPEG file.</summary>
        static bool JpegSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
            int i = 2;
            while (i + 9 < d.Length && d[i] == 0xFF)
            {
                int marker = d[i + 1];
                int length = BigEndian(d, i + 2, 2);
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    h = BigEndian(d, i + 5, 2);
                    w = BigEndian(d, i + 7, 2);
                    return true;
                }
                i += 2 + length;
            }
            return false;
        }

        static int BigEndian(byte[] d, int at, int count)
        {
            int v = 0;
            for (int i = 0; i < count; i++) v = (v << 8) | d[at + i];
            return v;
        }
    }
}
