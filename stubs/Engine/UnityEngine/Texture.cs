// Stand-in of the Unity engine: textures. A texture keeps its size, settings and the image bytes it was loaded
// from (size read from the PNG or JPEG header); no pixels are decoded or drawn.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    /// <summary>
    /// Texture2D keeps the bytes handed to LoadImage and takes its size from their PNG or JPEG
    /// header; its one image output, EncodeToPNG, returns those bytes or builds an all-transparent
    /// PNG of the texture's size.
    /// </summary>
    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2,
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1,
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
        DXT1 = 10,
        DXT5 = 12,
        RGBA4444 = 13,
        PVRTC_RGB2 = 30,
        PVRTC_RGBA2 = 31,
        PVRTC_RGB4 = 32,
        PVRTC_RGBA4 = 33,
        ETC_RGB4 = 34,
    }

    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;
        FilterMode m_FilterMode = FilterMode.Bilinear;
        TextureWrapMode m_WrapMode = TextureWrapMode.Repeat;
        int m_AnisoLevel = 1;

        public int width
        {
            get { return m_Width; }
        }

        public int height
        {
            get { return m_Height; }
        }

        public FilterMode filterMode
        {
            get { return m_FilterMode; }
            set { m_FilterMode = value; }
        }

        public TextureWrapMode wrapMode
        {
            get { return m_WrapMode; }
            set { m_WrapMode = value; }
        }

        public int anisoLevel
        {
            get { return m_AnisoLevel; }
            set { m_AnisoLevel = value; }
        }
    }

    public sealed class Texture2D : Texture
    {
        TextureFormat m_Format = TextureFormat.ARGB32;
        byte[] m_Image;

        Texture2D()
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            // mipmap is ignored, unlike Unity, where it decides whether mip levels are made.
            m_Width = width;
            m_Height = height;
            m_Format = format;
        }

        /// <summary>
        /// Takes a PNG or JPEG image: keeps its bytes and takes its size. False (and nothing changed) for
        /// other data.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            int w;
            int h;
            if (!ReadImageSize(data, out w, out h))
            {
                return false;
            }
            m_Image = (byte[])data.Clone();
            m_Width = w;
            m_Height = h;
            m_Format = TextureFormat.ARGB32;
            return true;
        }

        /// <summary>
        /// Reads the screen into the texture: nothing is drawn here, so its pixels stay blank.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            m_Image = null;
        }

        public void Apply()
        {
        }

        public void Compress(bool highQuality)
        {
            // Unity on desktop picks DXT1 for any format without alpha and DXT5 otherwise; here
            // only RGB24 gives DXT1, so RGB565, for one, becomes DXT5, and highQuality is ignored.
            m_Format = m_Format == TextureFormat.RGB24 ? TextureFormat.DXT1 : TextureFormat.DXT5;
        }

        /// <summary>
        /// The handle of the texture on the graphics device; here, the texture's id.
        /// </summary>
        public int GetNativeTextureID()
        {
            return GetInstanceID();
        }

        /// <summary>
        /// The PNG the texture was loaded from; else a PNG of its size with blank (transparent) pixels.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            // Unlike Unity, which encodes the current pixels, only bytes loaded from a PNG come
            // back here, unchanged; a texture loaded from JPEG, built with a size or read with
            // ReadPixels gives a blank PNG instead.
            if (m_Image != null && IsPng(m_Image))
            {
                return (byte[])m_Image.Clone();
            }
            // A size below 1 is raised to 1, so a 0 by 0 texture gives a 1 by 1 transparent PNG.
            return BlankPng(Math.Max(1, m_Width), Math.Max(1, m_Height));
        }

        static bool IsPng(byte[] b)
        {
            return b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
        }

        static bool IsJpeg(byte[] b)
        {
            return b.Length >= 4 && b[0] == 0xFF && b[1] == 0xD8;
        }

        internal static bool IsImage(byte[] b)
        {
            return b != null && (IsPng(b) || IsJpeg(b));
        }

        static int BigEndian(byte[] b, int at, int count)
        {
            int v = 0;
            for (int i = 0; i < count; i++)
            {
                v = (v << 8) | b[at + i];
            }
            return v;
        }

        static bool ReadImageSize(byte[] b, out int width, out int height)
        {
            width = 0;
            height = 0;
            if (b == null)
            {
                return false;
            }
            if (IsPng(b))
            {
                width = BigEndian(b, 16, 4);
                height = BigEndian(b, 20, 4);
                return true;
            }
            if (!IsJpeg(b))
            {
                return false;
            }
            // JPEG: walk the segments to a start-of-frame marker (C0-CF but C4, C8 and CC).
            int at = 2;
            while (at + 9 < b.Length)
            {
                if (b[at] != 0xFF)
                {
                    return false;
                }
                int marker = b[at + 1];
                if (marker == 0xFF)
                {
                    at++;
                    continue;
                }
                if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7))
                {
                    at += 2;
                    continue;
                }
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    height = BigEndian(b, at + 5, 2);
                    width = BigEndian(b, at + 7, 2);
                    return true;
                }
                at += 2 + BigEndian(b, at + 2, 2);
            }
            return false;
        }

        static byte[] BlankPng(int width, int height)
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            byte[] header = new byte[13];
            PutBigEndian(header, 0, width);
            PutBigEndian(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(png, "IHDR", header);
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * 4];
                for (int y = 0; y < height; y++)
                {
                    z.Write(row, 0, row.Length);
                }
            }
            WriteChunk(png, "IDAT", pixels.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void PutBigEndian(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] chunk = new byte[12 + data.Length];
            PutBigEndian(chunk, 0, data.Length);
            for (int i = 0; i < 4; i++)
            {
                chunk[4 + i] = (byte)type[i];
            }
            Buffer.BlockCopy(data, 0, chunk, 8, data.Length);
            uint crc = 0xFFFFFFFFu;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= chunk[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
                }
            }
            PutBigEndian(chunk, 8 + data.Length, (int)~crc);
            s.Write(chunk, 0, chunk.Length);
        }
    }
}
