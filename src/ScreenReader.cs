/*
 * Turns screen captures and bitmaps into raw pixel buffers, derives per-pixel maps from them, and
 * searches them for smaller template images. Pixel data usually enters through GetDisplayRegion
 * and BitmapToByteArray as a 32-bit buffer whose bytes run blue, green, red, alpha. It then goes
 * through the colour-distance, unblend or sub-image search routines, and returns to a Bitmap
 * through ByteArrayToBitmap or to base64 text through BmpToString. All methods are static. The
 * only shared inputs are the defaultMaxdif constant and the configuration flag that chooses native
 * or managed sub-image search.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
    /// <summary>
    /// Stateless helpers. Buffer-based methods index raw bytes through each buffer's bpp and
    /// stride, while the Bmp variants read pixels one at a time with GetPixel.
    /// </summary>
    class ScreenReader
    {
        /// <summary>
        /// Tolerance for the alpha-weighted sum of absolute channel differences, which can reach
        /// 765. It is used by FindSubImg, the native search and the short SimpleCompare overload.
        /// </summary>
        public const int defaultMaxdif = 30;

        public static byte[] Unblend(Color col1, Color col2)
        {
            return Unblend(col1.R, col1.G, col1.B, col2.R, col2.G, col2.B);
        }
        public static byte[] Unblend(int r, int g, int b, Color col2)
        {
            return Unblend(r, g, b, col2.R, col2.G, col2.B);
        }
        /// <summary>
        /// Splits a pixel into how far it lies along the reference colour's direction in RGB space
        /// and how far it strays from that line. It returns { alpha, color }. For reference
        /// (255,0,0), pixel (128,0,0) gives { 255, 128 }, while pixel (0,128,0) gives { 0, 0 }.
        /// </summary>
        public static byte[] Unblend(int r, int g, int b, int R, int G, int B)
        {
            double a = Math.Sqrt(r * r + g * g + b * b);
            double e = Math.Sqrt(R * R + G * G + B * B);
            // ad is the length of the pixel's projection onto the reference direction, and aa is
            // the perpendicular remainder, clamped at zero to absorb rounding.
            double ad = (r * R + g * G + b * B) / e;
            double aa = Math.Sqrt(Math.Max(0, a * a - ad * ad));
            // Alpha is 255 for a pixel exactly on the reference line and falls by 4 per unit of
            // perpendicular distance, so it reaches 0 once aa is 63.75 or more.
            double alpha = Math.Max(0, (255*0.25 - aa) * 4);
            double color = ad / e * 255;
            // A pixel brighter than the reference overshoots 255 and loses that excess from alpha.
            // For reference (100,100,100) and pixel (200,200,200), color is 510, so alpha drops
            // from 255 to 0 and color is clamped to 255.
            if (color > 255)
            {
                alpha = Math.Max(0, alpha - color + 255);
                color = 255;
            }
            return new byte[] { (byte)alpha, (byte)color };
        }
        /// <summary>
        /// Maps colour distance to the reference into closeness, where 255 means identical.
        /// refcol.A acts as the distance that maps to 0: with A=60, a distance of 30 gives
        /// 255-127=128. Only the first byte of each 4-byte output pixel is written.
        /// </summary>
        public static ImageBuffer ColdifBuffer(ImageBuffer buffer, Color refcol, Rectangle rect)
        {
            ImageBuffer nb = new ImageBuffer(rect.Width, rect.Height, 4);
            byte[] res = nb.data;
            for (int i = 0; i < rect.Height; i++)
            {
                for (int j = 0; j < rect.Width; j++)
                {
                    // The source is read in blue, green, red order, so bytes ii+2, ii+1 and ii are
                    // passed as R, G, B. The output offset assumes tightly packed rows of
                    // rect.Width*4 bytes.
                    int ii = (j + rect.X) * buffer.bpp + (i + rect.Y) * buffer.stride;
                    int nc = j * 4 + i * 4 * rect.Width;
                    int dif = Coldif(buffer.data[ii + 2], buffer.data[ii + 1], buffer.data[ii + 0], refcol.R, refcol.G, refcol.B);
                    res[nc] = (byte)(255 - Math.Min(255, dif * 255 / (refcol.A)));
                }
            }
            return nb;
        }
        /// <summary>
        /// Runs Unblend over the rectangle. Each output pixel is either two bytes { alpha, color }
        /// or, with rgba, the viewable form alpha, color, alpha, 255.
        /// </summary>
        public static ImageBuffer UnblendBuffer(ImageBuffer buffer, Color refcol, Rectangle rect, bool rgba = false)
        {
            int nbpp = rgba ? 4 : 2;
            ImageBuffer nxt = new ImageBuffer(rect.Width, rect.Height, nbpp);
            byte[] res = nxt.data;
            for (int i = 0; i < rect.Height; i++)
            {
                for (int j = 0; j < rect.Width; j++)
                {
                    int ii = (rect.X + j) * buffer.bpp + (rect.Y + i) * buffer.stride;
                    int nc = j * nbpp + i * nbpp * rect.Width;
                    byte[] proc = Unblend(buffer.data[ii + 2], buffer.data[ii + 1], buffer.data[ii + 0], refcol);
                    if (rgba)
                    {
                        res[nc] = proc[0];
                        res[nc + 1] = proc[1];
                        res[nc + 2] = proc[0];
                        res[nc + 3] = 255;
                    }
                    else
                    {
                        res[nc] = proc[0];
                        res[nc + 1] = proc[1];
                    }
                }

            }
            return nxt;
        }
        public static ImageBuffer UnblendCheckBuffer(ImageBuffer buffer, Color refcol)
        {
            return UnblendCheckBuffer(buffer, refcol, new Rectangle(0, 0, buffer.width, buffer.height));
        }
        /// <summary>
        /// Writes three bytes per pixel: alpha, color, and the absolute difference between this
        /// pixel's color and that of the pixel diagonally up and to the left.
        /// </summary>
        public static ImageBuffer UnblendCheckBuffer(ImageBuffer buffer, Color refcol, Rectangle rect)
        {
            ImageBuffer nxt = new ImageBuffer(rect.Width, rect.Height, 3);
            for (int i = 0; i < rect.Height; i++)
            {
                for (int j = 0; j < rect.Width; j++)
                {
                    int ii = (j + rect.X) * buffer.bpp + (i + rect.Y) * buffer.stride;
                    int nc = j * nxt.bpp + i * nxt.stride;
                    byte[] proc = Unblend(buffer.data[ii + 2], buffer.data[ii + 1], buffer.data[ii + 0], refcol);
                    nxt.data[nc] = proc[0];
                    nxt.data[nc + 1] = proc[1];
                    // Row i-1 is fully written before row i starts, so the diagonal neighbour
                    // already holds its color byte. The first row and first column have no such
                    // neighbour and get 0.
                    if (j == 0 || i == 0)
                    {
                        nxt.data[nc + 2] = 0;
                    }
                    else
                    {
                        int pc = (j - 1) * nxt.bpp + (i - 1) * nxt.stride;
                        nxt.data[nc + 2] = (byte)Math.Abs(proc[1] - nxt.data[pc + 1]);
                    }
                }
            }
            return nxt;
        }

        /// <summary>
        /// Unlike ColdifBuffer, refcol.A here scales the distance through Coldif(Color, Color)
        /// instead of dividing by it. With A=255, a distance of 100 gives 155.
        /// </summary>
        public static ImageBuffer ColdifBmp(Bitmap bmp, Color refcol, Rectangle rect)
        {
            ImageBuffer nb = new ImageBuffer(rect.Width, rect.Height, 1);
            for (int x = 0; x < rect.Width; x++)
            {
                for (int y = 0; y < rect.Height; y++)
                {
                    int nc = x + y * nb.stride;
                    nb.data[nc] = (byte)(255 - Math.Min(255, Coldif(bmp.GetPixel(x + rect.X, y + rect.Y), refcol)));
                }
            }
            return nb;
        }

        public static ImageBuffer UnblendBmp(Bitmap bmp, Color refcol)
        {
            return UnblendBmp(bmp, refcol, new Rectangle(0, 0, bmp.Width, bmp.Height));
        }

        /// <summary>
        /// Produces the same two-byte { alpha, color } layout as UnblendBuffer, reading pixels
        /// through GetPixel.
        /// </summary>
        public static ImageBuffer UnblendBmp(Bitmap bmp, Color refcol, Rectangle rect)
        {
            ImageBuffer nxt = new ImageBuffer(rect.Width, rect.Height, 2);
            for (int x = 0; x < rect.Width; x++)
            {
                for (int y = 0; y < rect.Height; y++)
                {
                    int nc = x * 2 + y * nxt.stride;
                    byte[] proc = Unblend(bmp.GetPixel(x + rect.X, y + rect.Y), refcol);
                    nxt.data[nc] = proc[0];
                    nxt.data[nc + 1] = proc[1];
                }
            }
            return nxt;
        }

        public static ImageBuffer UnblendCheckBmp(Bitmap bmp, Color refcol)
        {
            return UnblendCheckBmp(bmp, refcol, new Rectangle(0, 0, bmp.Width, bmp.Height));
        }

        /// <summary>
        /// Same three-byte layout as UnblendCheckBuffer, but the loops run column by column.
        /// </summary>
        public static ImageBuffer UnblendCheckBmp(Bitmap bmp, Color refcol, Rectangle rect)
        {
            ImageBuffer nxt = new ImageBuffer(rect.Width, rect.Height, 3);
            for (int x = 0; x < rect.Width; x++)
            {
                for (int y = 0; y < rect.Height; y++)
                {
                    int nc = x * 3 + y * nxt.stride;
                    byte[] proc = Unblend(bmp.GetPixel(x + rect.X, y + rect.Y), refcol);
                    nxt.data[nc] = proc[0];
                    nxt.data[nc + 1] = proc[1];
                    if (x == 0 || y == 0)
                    {
                        nxt.data[nc + 2] = 0;
                    }
                    else
                    {
                        // Column x-1 is completed before column x because x is the outer loop, so
                        // the diagonal pixel's color byte is already set.
                        int pc = (x - 1) * 3 + (y - 1) * nxt.stride;
                        nxt.data[nc + 2] = (byte)Math.Abs(proc[1] - nxt.data[pc + 1]);
                    }
                }
            }
            return nxt;
        }


        /// <summary>
        /// Copies the rectangle of the desktop, in screen coordinates, into a new Bitmap that the
        /// caller must dispose. It returns null on a zero size or on any failure.
        /// </summary>
        public static Bitmap GetDisplayRegion(Rectangle rect)
        {
            if (rect.Width == 0 || rect.Height == 0)
            {
                Output.Log("0 size desktop capture ignored");
                return null;
            }

            Bitmap result = null;
            try
            {
                result = new Bitmap(rect.Width, rect.Height);
                using (Graphics g = Graphics.FromImage(result))
                {
                        g.CopyFromScreen(rect.Location, new Point(0, 0), rect.Size);

                }
                return result;
            }
            catch
            {
                // Releases the partly built bitmap when the bitmap constructor or the copy throws.
                result?.Dispose();
                Output.Log("Getregion fail, this shouldn't happen.");
                return null;
            }
        }
        /// <summary>
        /// Manhattan distance between two RGB colours, from 0 to 765.
        /// </summary>
        public static Int32 Coldif(int r1, int g1, int b1, int r2, int g2, int b2)
        {
            return Math.Abs(r1 - r2) + Math.Abs(g1 - g2) + Math.Abs(b1 - b2);
        }
        public static Int32 Coldif(Color col1, Color col2)
        {
            // The distance is weighted by col2's alpha, with the multiply done before the integer
            // divide. For example, A=128 and a raw distance of 100 give 12800/255=50.
            return (Math.Abs(col1.R - col2.R) + Math.Abs(col1.G - col2.G) + Math.Abs(col1.B - col2.B)) * col2.A/255;
        }

        /// <summary>
        /// Returns the union of all monitor bounds, which may start at negative coordinates. For a
        /// 1920x1080 primary monitor and a 1280x1024 monitor to its left, the result is (-1280, 0,
        /// 3200, 1080).
        /// </summary>
        public static Rectangle GetDisplayBounds()
        {
            // Starting every edge at zero keeps the origin inside the result even if no screen
            // covers it.
            int top = 0;
            int bottom = 0;
            int left = 0;
            int right = 0;
            foreach (Screen screen in Screen.AllScreens)
            {
                Rectangle rect = screen.Bounds;
                if (rect.Top < top) top = rect.Top;
                if (rect.Bottom > bottom) bottom = rect.Bottom;
                if (rect.Left < left) left = rect.Left;
                if (rect.Right > right) right = rect.Right;
            }
            return new Rectangle(left, top, right-left, bottom-top);
        }
        public static ImageBuffer BitmapToByteArray(Image bitmap)
        {
            return BitmapToByteArray(bitmap, new Rectangle(new Point(0, 0), bitmap.Size));
        }
        public static ImageBuffer BitmapToByteArray(Image bitmap, Rectangle region) //convert a bitmap to the alt1 ImageBuffer format
        {
            // Draws the region into a fresh 32bpp ARGB bitmap so that the locked bytes always come
            // out as blue, green, red, alpha, whatever the source format.
            using (Bitmap vr = new Bitmap(region.Width, region.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
                {
                    // Matching the resolution makes DrawImage, which sizes an image by its
                    // resolution, draw source pixels one to one. The negative offset puts the
                    // region's top-left at 0,0.
                    if (bitmap.HorizontalResolution > 0) vr.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);
                    using (Graphics gr = Graphics.FromImage(vr))
                        gr.DrawImage(bitmap, -region.X, -region.Y);

                    BitmapData bmpdata = vr.LockBits(new Rectangle(new Point(0, 0), vr.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);



                    // The buffer takes the locked stride. All bytelength bytes are copied out
                    // before unlocking and before vr is disposed, so the result does not depend on
                    // the bitmap.
                    var result = new ImageBuffer(bmpdata.Stride, 4, bmpdata.Width, bmpdata.Height);
                    Marshal.Copy(bmpdata.Scan0, result.data, 0, result.bytelength);


                    vr.UnlockBits(bmpdata);



                    return result;
                }
        }
        public static unsafe Bitmap ByteArrayToBitmap(ImageBuffer buffer)
        {
            return ByteArrayToBitmap(buffer, new Rectangle(0, 0, buffer.width, buffer.height));
        }
        /// <summary>
        /// General conversion for any bpp, done one SetPixel at a time. Only pixels inside area are
        /// drawn, shifted so that area's top-left becomes 0,0.
        /// </summary>
        public static Bitmap ByteArrayToBitmapSlowly(ImageBuffer buffer, Rectangle area)
        {
            Bitmap result = new Bitmap(area.Width, area.Height);

            for (int i = 0; i < buffer.bytelength; i += buffer.bpp)
            {
                // Pixel coordinates are recovered from the byte offset. With stride 40 and bpp 4,
                // offset 124 is x=1, y=3.
                int x = (i % buffer.stride) / buffer.bpp;
                int y = i / buffer.stride;
                if (x >= area.Left && y >= area.Top && x < area.Right && y < area.Bottom)
                {
                    Color col;
                    if (buffer.bpp == 4)
                    {
                        col = Color.FromArgb(buffer.data[i + 3], buffer.data[i + 2], buffer.data[i + 1], buffer.data[i + 0]);
                    }
                    else if (buffer.bpp == 3)
                    {
                        // Three-byte pixels are read in stored order as red, green, blue, so an
                        // UnblendCheck buffer shows alpha as red, color as green and the diagonal
                        // difference as blue.
                        col = Color.FromArgb(buffer.data[i + 0], buffer.data[i + 1], buffer.data[i + 2]);
                    }
                    else if (buffer.bpp == 2)
                    {
                        // Two-byte unblend pixels are shown as alpha in red and blue and color in
                        // green, the same as UnblendBuffer's rgba layout.
                        col = Color.FromArgb(buffer.data[i + 0], buffer.data[i + 1], buffer.data[i + 0]);
                    }
                    else if (buffer.bpp == 1)
                    {
                        col = Color.FromArgb(buffer.data[i], buffer.data[i], buffer.data[i]);
                    }
                    else
                    {
                        col = Color.Black;
                    }
                    result.SetPixel(x - area.X, y - area.Y, col);
                }
            }
            return result;
        }
        public static Bitmap ByteArrayToBitmap(ImageBuffer buffer, Rectangle rect)
        {
            // Only 4-byte buffers take the block-copy path.
            if (buffer.bpp != 4) return ByteArrayToBitmapSlowly(buffer, rect);

            // Cropping first leaves a buffer exactly rect-sized, so one block copy can fill the
            // bitmap, whose 32bpp rows are width*4 bytes.
            if (buffer.width != rect.Width
                || buffer.height != rect.Height
                || rect.X != 0
                || rect.Y != 0)
            {
                buffer = buffer.Clone(rect);
            }

            Bitmap result = new Bitmap(rect.Width, rect.Height);

            var bmpdata = result.LockBits(new Rectangle(0, 0, rect.Width, rect.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            Marshal.Copy(buffer.data, 0, bmpdata.Scan0, buffer.bytelength);
            result.UnlockBits(bmpdata);
            return result;
        }

        public static string BmpToString(Bitmap bitmap)
        { //convert a bitmap object to an alt1 image string
            return BmpToString(bitmap, new Rectangle(new Point(0, 0), bitmap.Size));
        }
        /// <summary>
        /// Returns an empty string for a null bitmap. Otherwise it returns base64 of the region's
        /// blue, green, red, alpha bytes, which StringToBuffer can read back given the width.
        /// </summary>
        public static string BmpToString(Bitmap bitmap, Rectangle region)
        { //convert a bitmap object to an alt1 image string
            if (bitmap == null) return "";
            return BitmapToByteArray(bitmap, region).ToBase64();
        }
        /// <summary>
        /// Decodes base64 into a 4-byte-per-pixel buffer and derives the height from the width. For
        /// width 10 and 800 decoded bytes, each row is 40 bytes, so the height is 20.
        /// </summary>
        public static ImageBuffer StringToBuffer(string str, int width){
            byte[] bufferfrom = Convert.FromBase64CharArray(str.ToCharArray(), 0, str.Length);

            int bpp = 4;
            int wlen = bpp * width;

            int fullLength = bufferfrom.Length;

            int height = fullLength / wlen;
            // Throws if the data is not a whole number of rows.
            if (fullLength % wlen != 0)
            {
                throw new Exception("Invalid image string, the length of the string does not match the width.");
            }

            ImageBuffer img = new ImageBuffer(width, height, bpp);
            Buffer.BlockCopy(bufferfrom, 0, img.data, 0, bufferfrom.Length);

            return img;
        }

        public static void Unlockbits(Bitmap bmp, BitmapData bmpdata)
        {
            bmp.UnlockBits(bmpdata);
        }

        /// <summary>
        /// Pins both byte arrays so the native search can read them through pointers. The call and
        /// the conversion of its points happen inside the fixed blocks, while the arrays cannot
        /// move.
        /// </summary>
        public static unsafe List<Point> FindSubImgNative(ImageBuffer buf, ImageBuffer needle, Rectangle area)
        {
            fixed (byte* bufarr = buf.data)
            {
                fixed (byte* ndlarr = needle.data)
                {
                    int ocount;
                    Alt1Native.CppPoint[] cppoutput;

                    var cppbuf = new Alt1Native.CppImageData
                    {
                        width = buf.width,
                        height = buf.height,
                        data = bufarr
                    };
                    var cppneedle = new Alt1Native.CppImageData
                    {
                        width = needle.width,
                        height = needle.height,
                        data = ndlarr
                    };
                    var cpparea = Alt1Native.CppRectangle.FromRect(area);

                    Alt1Native.FindSubImg(out cppoutput, out ocount, ref cppbuf, ref cppneedle, cpparea, defaultMaxdif);

                    var outputlist = new List<Point>();
                    outputlist.AddRange(cppoutput.Select(p => p.ToPoint()));

                    return outputlist;
                }
            }
        }
        public static List<Point> FindSubImg(ImageBuffer buf, ImageBuffer needle)
        {
            return FindSubImg(buf, needle, new Rectangle(0, 0, buf.width, buf.height));
        }


        public static List<Point> FindSubImg(ImageBuffer buf, ImageBuffer needle, Rectangle area)
        {
            // Clips the search area to the buffer. A needle larger than the clipped area makes
            // both scan loops empty, so an empty list is returned.
            area.Intersect(new Rectangle(0, 0, buf.width, buf.height));

            // The native search is used unless configuration disables it. The managed path below
            // is the fallback.
            if (!Config.current.disableCpuVectorAccelleration)
            {
                return FindSubImgNative(buf, needle, area);
            }

            List<Point> results = new List<Point>();
            // Stops once the result count exceeds the limit, so at most 51 matches are returned.
            int limit = 50;
            List<Point> cpoints = new List<Point>(10);
            // Collects up to 10 fully opaque needle pixels, column by column, as cheap probes that
            // reject most positions before the full comparison. If none exist, every position goes
            // straight to SimpleCompare.
            for (int x = 0; x < needle.width; x++)
            {
                for (int y = 0; y < needle.height; y++)
                {
                    int ni = x * needle.bpp + y * needle.stride;
                    if (needle.data[ni + 3] == 255)
                    {
                        cpoints.Add(new Point(x, y));
                    }
                    if (cpoints.Count == 10) break;
                }
                if (cpoints.Count == 10) break;
            }

            // The last top-left positions at which the needle still fits inside the area. Both are
            // inclusive in the loops.
            int widthLimit = area.Right - needle.width;
            int heightLimit = area.Bottom - needle.height;

            for (int i = area.X; i <= widthLimit; i++)
            {
                for (int j = area.Y; j <= heightLimit; j++)
                {
                    bool mismatch = false;
                    foreach (Point p in cpoints)
                    {
                        int o1 = (i + p.X) * buf.bpp + (j + p.Y) * buf.stride;
                        int o2 = p.X * needle.bpp + p.Y * needle.stride;

                        // Each channel difference is scaled by the needle's alpha, so transparent
                        // needle pixels always match. For example, alpha 128 and a distance of 60
                        // give 30, which is not above 30 and still passes.
                        if (Coldif(buf.data[o1], buf.data[o1 + 1], buf.data[o1 + 2], needle.data[o2], needle.data[o2 + 1], needle.data[o2 + 2]) * needle.data[o2 + 3] / 255 > defaultMaxdif)
                        {
                            mismatch = true; break;
                        }
                    }

                    if(!mismatch && SimpleCompare(buf, needle, defaultMaxdif, i, j) ) {
                        results.Add(new Point(i,j));
                        if(results.Count > limit) {
                            return results;
                        }   
                    }
                    
                }
            }
            return results;
        }

        public static bool SimpleCompare(ImageBuffer buf, ImageBuffer needle, int sx, int sy)
        {
            return SimpleCompare(buf, needle, defaultMaxdif, sx, sy);
        }
        /// <summary>
        /// Compares every needle pixel at offset (sx, sy) with the same alpha-weighted test and
        /// stops at the first pixel over maxdif. The caller must keep the needle inside buf, since
        /// no bounds are checked.
        /// </summary>
        public static bool SimpleCompare(ImageBuffer buf, ImageBuffer needle, int maxdif, int sx, int sy)
        {
            for (int i = 0; i < needle.width; i++)
            {
                for (int j = 0; j < needle.height; j++)
                {
                    int o1 = buf.bpp * (i + sx) + buf.stride * (j + sy);
                    int o2 = needle.bpp * (i) + needle.stride * (j);
 
                    if (Coldif(buf.data[o1], buf.data[o1 + 1], buf.data[o1 + 2], needle.data[o2], needle.data[o2 + 1], needle.data[o2 + 2]) * needle.data[o2 + 3] / 255 > maxdif)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Find the averaged luminance of an image, sampled every 10 pixels.
        /// </summary>
        public static int BufferBorderLuminance(ImageBuffer buf)
        {
            return BufferBorderLuminance(buf, new Rectangle(0, 0, buf.width, buf.height));
        }

        /// <summary>
        /// Find the averaged luminance of an image region, sampled every 10 pixels.
        /// </summary>
        public static int BufferBorderLuminance(ImageBuffer buf, Rectangle bounds)
        {
            int lumcount = 0;
            int numsamples = 0;

            // Samples a grid starting at the region's top-left corner, covering the whole region
            // and not only its edges.
            for (int y = bounds.Y; y < bounds.Bottom; y += 10)
            {
                for (int x = bounds.X; x < bounds.Right; x += 10)
                {
                    int pc = x * buf.bpp + y * buf.stride;
                    int lum = (buf.data[pc] + buf.data[pc + 1] + buf.data[pc + 2]);
                    // Pure white samples add nothing to the sum but still count toward the
                    // divisor.
                    if (lum == 255 + 255 + 255) lum = 0;
                    lumcount += lum;
                    // Counting three per sample makes the result an average per-channel value from
                    // 0 to 255. Samples (30,30,30) and white give 90/6=15.
                    numsamples += 3;
                }
            }
            return lumcount / numsamples;
        }
    }
}
