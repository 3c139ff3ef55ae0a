// Stand-in for Unity's textures (Texture, Texture2D with real PNG/JPG decode and encode through
// StbImageSharp / StbImageWriteSharp), ScreenCapture and Resolution.
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, R16 = 9,
        DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14
    }

    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }

    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }

        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        // RGBA, 4 bytes a pixel, rows in the order of the decoded image.
        private byte[] pixels;
        private int w;
        private int h;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            if (width < 0 || height < 0) throw new ArgumentException("Texture dimensions must not be negative");
            w = width;
            h = height;
            format = textureFormat;
            // Every format is stored as 4 bytes a pixel and mipChain is ignored, while Unity sizes
            // the data by format and mip levels.
            pixels = new byte[w * h * 4];
            name = "";
        }

        public TextureFormat format { get; private set; }

        public override int width { get { return w; } set { throw new NotSupportedException("Texture2D.width can not be set; use Resize"); } }
        public override int height { get { return h; } set { throw new NotSupportedException("Texture2D.height can not be set; use Resize"); } }

        // Decodes PNG/JPG bytes into this texture, which takes the image's size. On bytes that are
        // not an image it returns false and the texture is left as it was.
        public bool LoadImage(byte[] data)
        {
            return LoadImage(data, false);
        }

        /// <summary>
        /// markNonReadable is ignored, so the pixels stay readable, whereas Unity drops the CPU
        /// copy when it is true.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length == 0) return false;
            ImageResult img;
            try
            {
                img = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            if (img == null || img.Data == null || img.Width <= 0 || img.Height <= 0) return false;
            w = img.Width;
            h = img.Height;
            pixels = img.Data;
            format = TextureFormat.RGBA32;
            return true;
        }

        public byte[] EncodeToPNG()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                new ImageWriter().WritePng(pixels, w, h, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
                return ms.ToArray();
            }
        }

        public byte[] EncodeToJPG()
        {
            return EncodeToJPG(75);
        }

        public byte[] EncodeToJPG(int quality)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                new ImageWriter().WriteJpg(pixels, w, h, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms, quality);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The pixels are reset to all zeros, that is transparent black, whereas Unity leaves them
        /// undefined after a resize.
        /// </summary>
        public bool Resize(int width, int height)
        {
            w = width;
            h = height;
            pixels = new byte[w * h * 4];
            return true;
        }

        // Uploading to the GPU: nothing to do here.
        public void Apply() { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false) { }

        internal static void WriteBlackPng(string path, int width, int height)
        {
            byte[] rgba = new byte[width * height * 4];
            for (int i = 3; i < rgba.Length; i += 4) rgba[i] = 255;
            using (FileStream fs = File.Create(path))
            {
                new ImageWriter().WritePng(rgba, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, fs);
            }
        }
    }

    public static class ScreenCapture
    {
        // Nothing is drawn, so the capture is a black PNG of the screen size (times superSize).
        // A relative path is relative to the working directory, as in the Unity player.
        public static void CaptureScreenshot(string filename)
        {
            CaptureScreenshot(filename, 1);
        }

        public static void CaptureScreenshot(string filename, int superSize)
        {
            int k = superSize < 1 ? 1 : superSize;
            int width = Math.Max(1, Screen.width) * k, height = Math.Max(1, Screen.height) * k;
            string path = Path.GetFullPath(filename);
            try
            {
                Texture2D.WriteBlackPng(path, width, height);
            }
            catch (Exception e)
            {
                Debug.LogError("Failed to store screen shot (" + path + "): " + e.Message);
            }
        }
    }
}
