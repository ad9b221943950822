// Stand-in for the Unity engine's ImageConversion: LoadImage takes a PNG or JPEG file's size into
// a texture (its pixels are not decoded: nothing is drawn); EncodeToPNG and EncodeToJPG write an
// image file of the texture's size, blank, as nothing is drawn into it.
using System.IO;
using System.IO.Compression;
using BitMiracle.LibJpeg;

namespace UnityEngine
{
    public static class ImageConversion
    {
        /// <summary>A PNG file (8-bit RGBA) of the texture's size, every pixel clear.</summary>
        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                var row = new byte[1 + tex.width * 4];
                for (int y = 0; y < tex.height; y++) z.Write(row, 0, row.Length);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, 0, 8);
            var header = new byte[13];
            WriteBigEndian(header, 0, tex.width);
            WriteBigEndian(header, 4, tex.height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>A JPEG file of the texture's size, every pixel black.</summary>
        public static byte[] EncodeToJPG(this Texture2D tex)
        {
            var rows = new SampleRow[tex.height];
            for (int y = 0; y < rows.Length; y++) rows[y] = new SampleRow(new byte[tex.width * 3], tex.width, 8, 3);
            using (var image = new JpegImage(rows, Colorspace.RGB))
            using (var jpg = new MemoryStream())
            {
                image.WriteJpeg(jpg);
                return jpg.ToArray();
            }
        }

        static void Chunk(Stream to, string type, byte[] data)
        {
            var head = new byte[8];
            WriteBigEndian(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            to.Write(head, 0, 8);
            to.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            var tail = new byte[4];
            WriteBigEndian(tail, 0, (int)~crc);
            to.Write(tail, 0, 4);
        }

        static void WriteBigEndian(byte[] d, int at, int v)
        {
            for (int i = 0; i < 4; i++) d[at + i] = (byte)(v >> (24 - 8 * i));
        }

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
