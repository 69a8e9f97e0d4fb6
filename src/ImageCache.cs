/*
 * Fetches app thumbnails, shrinks them to fit 32×32 and stores them on the app config as base64
 * PNG text. It downloads again only when the icon is empty, the URL has changed or the cache
 * duration has elapsed. Base64ToIcon chains Base64ToImage, rescaling and BitmapToIcon.
 * ImgToIconStream wraps PNG data in a single-image icon file, and RemovePngColorspace rewrites the
 * sRGB chunk of a PNG buffer in place.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using CefSharp;

namespace Velrorel.Alt1
{
  class ImageCache
  {
    public static async void DownloadAppThumbAsync(string url, AppConfig app)
    {
      // A failed download leaves icon empty, so this check never blocks a retry after a failure.
      if (app.icon != "" && app.iconUrl == url && Lib.Time() - app.lastThumbCheck < Constants.thumbCacheDuration)
      {
        return;
      }
      // The time is stamped before the await, so overlapping calls for an already cached URL
      // return early.
      app.lastThumbCheck = Lib.Time();

      try
      {
        // A relative URL is resolved against the app's bookmark URI.
        var uri = new Uri(app.bookmarkUriObj, url);
        app.icon = await DownloadJsonThumbAsync(uri.AbsoluteUri);
        app.iconUrl = url;
        Config.current.Invalidate();
      }
      catch (Exception e)
      {
        Output.Log("error while loading app thumbnail: " + e.Message);
        app.icon = "";
        app.iconUrl = url;
      }
    }

    public static async Task<string> DownloadJsonThumbAsync(string url)
    {
      Image im = await Lib.DownloadImgAsync(url);
      string thumb = ImageToBase64Thumb(
            im, 32, 32);
      im?.Dispose();
      // The limit counts base64 characters, not decoded bytes. The exception reaches the caller's
      // catch, which clears the icon.
      if (thumb.Length > Constants.maxThumbSize * 1024)
      {
        throw new Exception("Image file to large, max size: " + Constants.maxThumbSize + "kb.");
      }
      return thumb;
    }

    public static Image Base64ToImage(string base64String)
    {
      if (base64String == null || base64String == "") return null;
      try
      {
        byte[] bytes = Convert.FromBase64String(base64String);
        MemoryStream ms = new MemoryStream(bytes, 0, bytes.Length);
        ms.Write(bytes, 0, bytes.Length);
        // Image.FromStream needs its stream to stay open for the image's lifetime, so ms is not
        // disposed.
        return Image.FromStream(ms, true);
      }
      catch
      {
        Output.Log("Error while parsing base64 image");
        return null;
      }
    }

    /// <summary>
    /// Fits the image within maxw×maxh keeping its aspect ratio, and enlarges small images too. For
    /// example, 64×32 into 32×32 gives ar 2 &gt; tar 1, scale 0.5 and a 32×16 result.
    /// </summary>
    public static Image Base64ToImage(string base64String, int maxw, int maxh)
    {
      using (Image img = Base64ToImage(base64String))
      {
        if (img == null) return null;
        double ar = (double)img.Width / img.Height;
        double tar = maxw / (double)maxh;
        float scale;
        if (ar > tar)
        {
          scale = (float)maxw / img.Width;
        }
        else
        {
          scale = (float)maxh / img.Height;
        }
        return new Bitmap(img, (int)(img.Width * scale), (int)(img.Height * scale));
      }
    }

    public static string ImageToBase64(System.Drawing.Image image)
    {
      using (MemoryStream memoryStream = new MemoryStream())
      {
        image.Save(memoryStream, ImageFormat.Png);
        return Convert.ToBase64String(memoryStream.ToArray());
      }
    }

    public static string ImageToBase64Thumb(System.Drawing.Image image, int maxw, int maxh)
    {
      if (image == null) return "";
      // A thin image can round to zero. For example, 1×100 into 32×32 gives scale 0.32 and width
      // 0, so the Bitmap constructor throws and the catch returns an empty string.
      double ar = (double)image.Width / image.Height;
      double tar = maxw / (double)maxh;
      float scale;
      if (ar > tar)
      {
        scale = (float)maxw / image.Width;
      }
      else
      {
        scale = (float)maxh / image.Height;
      }

      try
      {
        using (Bitmap bmp = new Bitmap((int)(image.Width * scale), (int)(image.Height * scale)))
        {

          using (Graphics canvas = Graphics.FromImage(bmp))
          {
            canvas.DrawImage(image, 0, 0, image.Width * scale, image.Height * scale);
            return ImageToBase64(bmp);
          }
        }
      }
      catch
      {
        Output.Log("unexpected error while converting thumbnail to base64");
        return "";
      }
    }

    public static Icon BitmapToIcon(Bitmap bmp)
    {
      if (bmp == null) return null;
      IntPtr hIcon = bmp.GetHicon();
      // FromHandle does not own the handle, so the icon is copied before the handle is destroyed.
      Icon icon = (Icon)Icon.FromHandle(hIcon).Clone();
      WinApiPlug.DestroyIcon(hIcon);
      return icon;
    }

    public static Icon Base64ToIcon(string base64)
    {
      Image img = Base64ToImage(base64, 32, 32);
      if (img == null) return null;
      Bitmap bmp = new Bitmap(img);
      img.Dispose();
      if (bmp == null) return null;
      Icon icon = BitmapToIcon(bmp);
      bmp.Dispose();
      return icon;
    }

    /// <summary>
    /// str must be seekable, and disposing the BinaryWriter also closes it.
    /// </summary>
    public static void ImgToIconStream(Stream str, Image img)
    {
      const int nimg = 1;
      const int planes = 1;
      const int octsize = 4;
      const int resvd = 0;
      const int type = 1;
      const int compression = 0;
      using (BinaryWriter wr = new BinaryWriter(str))
      {
        wr.Write((UInt16)resvd);
        wr.Write((UInt16)type);
        wr.Write((UInt16)nimg);

        wr.Write((Byte)(img.Width == 256 ? 0 : img.Width));
        wr.Write((Byte)(img.Height == 256 ? 0 : img.Height));
        wr.Write((Byte)0); // color palette
        wr.Write((Byte)0); // reserved
        wr.Write((UInt16)planes);
        wr.Write((UInt16)compression);

        // Reserves 4 bytes each for the data size and offset, which are filled in once the PNG
        // length is known. From a stream at position 0, p1 is 14 and p2 is 22.
        long p1 = str.Position;
        str.Seek(octsize, SeekOrigin.Current);
        str.Seek(octsize, SeekOrigin.Current);
        long p2 = str.Position;
        img.Save(str, ImageFormat.Png);
        long p3 = str.Position;
        str.Seek(p1, SeekOrigin.Begin);

        wr.Write((UInt32)(p3 - p2));
        wr.Write((UInt32)(p2));
      }
    }

    /// <summary>
    /// Removes strange colorspace setting that breaks png decoding in some browsers, https://bugs.chromium.org/p/chromium/issues/detail?id=899314
    /// </summary>
    public static void RemovePngColorspace(MemoryStream str)
    {
      // Edits go into the stream's backing array in place, and that array can be longer than the
      // written data.
      byte[] data = str.GetBuffer();
      int index = 0;
      if (data[index++] != 137 || data[index++] != 80 || data[index++] != 78 || data[index++] != 71)
      {
        Output.Log("non-png image received");
        return;
      }
      // Skips the rest of the 8-byte header to reach the first chunk.
      index += 4;
      for (; index < data.Length; index += 4)
      {
        // Reads a big-endian length, so bytes 0,0,0,13 give 13. After the 4-byte type is read,
        // index sits at the chunk data.
        int chunkLength = ((data[index++] * 256 * 256 + data[index++]) * 256 + data[index++]) * 256 + data[index++];
        string chunkType = Encoding.UTF8.GetString(new byte[4] { data[index++], data[index++], data[index++], data[index++] });
        Output.Log(chunkType + ", length: " + chunkLength);

        if (chunkType == "sRGB")
        {
          Output.Log("- Changed sRGB, old value:" + data[index]);
          // Overwrites the first data byte and the four bytes following the data with fixed
          // values.
          data[index] = 3;
          data[index + chunkLength] = 55;
          data[index + chunkLength + 1] = 199;
          data[index + chunkLength + 2] = 77;
          data[index + chunkLength + 3] = 83;
        }

        if (chunkType == "IEND")
          break;
        // Skips the data, and the loop's index += 4 then skips the four trailing bytes.
        index += chunkLength;
      }
    }
  }
}
