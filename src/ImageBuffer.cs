/*
 * A picture as bytes: height rows of width pixels, bpp bytes a pixel, stride bytes from one row to
 * the next. Captures and reference images have 4 bytes a pixel in the order blue, green, red, alpha
 * (as a Format32bppArgb bitmap lies in memory); the readers also make 1 to 3 byte kinds for their
 * own use (see ScreenReader.UnblendCheckBuffer).
 */
using System;
using System.Drawing;

namespace Velrorel.Alt1
{
    public class ImageBuffer
    {
        public byte[] data;
        public int width;
        public int height;
        public int bpp;
        public int stride;

        public int bytelength
        {
            get { return stride * height; }
        }

        public ImageBuffer(int width, int height, int bpp) : this(width * bpp, bpp, width, height)
        {
        }

        public ImageBuffer(int stride, int bpp, int width, int height)
        {
            this.stride = stride;
            this.bpp = bpp;
            this.width = width;
            this.height = height;
            data = new byte[stride * height];
        }

        public int PixelOffset(int x, int y)
        {
            return x * bpp + y * stride;
        }

        /// <summary>The colour of a pixel of a 4 byte buffer.</summary>
        public Color GetPixel(int x, int y)
        {
            int o = PixelOffset(x, y);
            return Color.FromArgb(data[o + 3], data[o + 2], data[o + 1], data[o]);
        }

        /// <summary>A copy of an area that lies within the buffer.</summary>
        public ImageBuffer Clone(Rectangle rect)
        {
            var copy = new ImageBuffer(rect.Width, rect.Height, bpp);
            for (int y = 0; y < rect.Height; y++)
            {
                Buffer.BlockCopy(data, PixelOffset(rect.X, rect.Y + y), copy.data, y * copy.stride, rect.Width * bpp);
            }
            return copy;
        }

        /// <summary>The pixels, row after row without padding, in base64 (what ScreenReader.StringToBuffer reads back).</summary>
        public string ToBase64()
        {
            var buf = stride == width * bpp ? this : Clone(new Rectangle(0, 0, width, height));
            return Convert.ToBase64String(buf.data, 0, buf.bytelength);
        }

        /// <summary>Copies another buffer of the same kind into this one with its top left at (x, y); what falls outside is left out.</summary>
        public void DrawBuffer(ImageBuffer src, int x, int y)
        {
            var area = Rectangle.Intersect(new Rectangle(x, y, src.width, src.height), new Rectangle(0, 0, width, height));
            for (int row = area.Top; row < area.Bottom; row++)
            {
                Buffer.BlockCopy(src.data, src.PixelOffset(area.X - x, row - y), data, PixelOffset(area.X, row), area.Width * bpp);
            }
        }
    }
}
