using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Velrorel.Alt1
{
    class ImageCache
    {

        public async static void DownloadAppThumbAsync(string url, AppConfig app)
        {
            if (app.icon != "" && app.iconUrl == url && Lib.Time() - app.lastThumbCheck < Constants.thumbCacheDuration) return;
            app.lastThumbCheck = Lib.Time();
            try
            {
                var url2 = new Uri(app.bookmarkUriObj, url);
                var thumb = await DownloadJsonThumbAsync(url2.AbsoluteUri);
                app.icon = thumb;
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
        public async static Task<String> DownloadJsonThumbAsync(String url)
        {
            var img = await Lib.DownloadImgAsync(url);

            var resizedImage = ImageToBase64Thumb(img, 32, 32);
            if (resizedImage.Length > Constants.maxThumbSize*1024)
            {
                throw new Exception("Image file to large, max size: " + Constants.maxThumbSize + "kb.");
            }
            return resizedImage;
        }

        public static Image Base64ToImage(String base64String)
        {
            if (base64String == null || base64String == "") return null;
            try
            {
                var bytes = Convert.FromBase64String(base64String);

                var mem = new MemoryStream(bytes, 0, bytes.Length);
                mem.Write(bytes, 0, bytes.Length);
                return Image.FromStream(mem, true); ;
            }
            catch
            {
                Output.Log("Error while parsing base64 image");
                return null;
            }
        }

        public static Image Base64ToImage(String base64String, int maxw, int maxh)
        {
            using (var image = Base64ToImage(base64String))
            {
                if (image == null) return null;

                //fit thumb
                double f = (double)image.Width / image.Height;
                double f2 = maxw / (double)maxh;
                float fw;
                if (f > f2) fw = (float)(maxw) / image.Width;
                else fw = (float)(maxh) / image.Height;

                return new Bitmap(image, (int)(image.Width * fw), (int)(image.Height * fw));
            }
        }

        public static String ImageToBase64(Image image)
        {
            using (var m = new MemoryStream())
            {
                image.Save(m, ImageFormat.Png);

                return Convert.ToBase64String(m.ToArray());
            }
        }

        public static String ImageToBase64Thumb(Image image, int maxw, int maxh)
        {
            if (image == null) return "";
            //fit thumb
            double f = (double)image.Width / image.Height;
            double f2 = maxw / (double)maxh;
            float fw;
            if (f > f2) fw = (float)(maxw) / image.Width;
            else fw = (float)(maxh) / image.Height;

            try
            {
                using (var output = new Bitmap((int)(image.Width * fw), (int)(image.Height * fw)))
                using (var graphics = Graphics.FromImage(output))
                {
                    graphics.DrawImage(image, 0, 0, image.Width * fw, image.Height * fw);
                    return ImageToBase64(output);
                }
            }
            catch { Output.Log("unexpected error while converting thumbnail to base64");  return ""; }
        }

        public static Icon BitmapToIcon(Bitmap bmp)
        {
            if (bmp == null) return null;
            var ptr = bmp.GetHicon();
            var icon = Icon.FromHandle(ptr);
            WinApiPlug.DeleteObject(ptr); //  C#5.0 plugged for api memory leak here
            return icon;
        }

        public static Icon Base64ToIcon(string base64)
        {
            var img = ImageCache.Base64ToImage(base64, 32, 32);
            if (img == null) return null;
            var bmp = new Bitmap(img);
            img.Dispose();
            if (bmp == null) return null;
            
            var icon = ImageCache.BitmapToIcon(bmp);
            bmp.Dispose();
            return icon;
        }

        public static void ImgToIconStream(Stream str, Image img)
        {
            using (var writer = new BinaryWriter(str))
            {
                // https://en.wikipedia.org/wiki/ICO_(file_format)#Icon_file_structure


                // header
                writer.Write((ushort)0);
                writer.Write((ushort)1);
                writer.Write((ushort)1);


                /// offset 6
                writer.Write((byte)(img.Width==256 ? 0 : img.Width));
                writer.Write((byte)(img.Height==256 ? 0 : img.Height));  
                writer.Write((byte)0);
                writer.Write((byte)0);
                writer.Write((ushort)1);
                writer.Write((ushort)0); // might be bitcount
                long explen=str.Position;
                str.Seek(4, SeekOrigin.Current);

                // offset 18
                str.Seek(4, SeekOrigin.Current);

                // offset 22
                long str1pos = str.Position;
                img.Save(str, ImageFormat.Png);
                
                var str2pos = str.Position;

                str.Seek(explen, SeekOrigin.Begin);
                writer.Write((uint)(str2pos - str1pos));
                writer.Write((uint)str1pos);
            }
        }

        public static void RemovePngColorspace(MemoryStream str)
        {
            // there seems to be some kind of bug (color space conversion?) somewhere in png handling that causes images to be darker than expected when screenshotting alt1 itself
            // this function can be used to remove a color profile from pngs im memory to get correct colors for eitherunsaved or rendered images that are going to be screenshotted in alt1

            var data = str.GetBuffer();

            int i = 0;
            if (data[i++] != 0x89 || data[i++] != 0x50 || data[i++] != 0x4E || data[i++] != 0x47)
            {
                Output.Log("non-png image received");
                return;
            }
            i+=4;

            while(i < data.Length)
            {
                int len = data[i++] << 24 | data[i++] << 16 | data[i++] << 8 | data[i++];
                string name = Encoding.UTF8.GetString(new byte[] { data[i++], data[i++], data[i++], data[i++] });
                Output.Log(name + ", length: " + len);
                if (name == "sRGB")
                {
                    Output.Log("- Changed sRGB, old value:" + data[i]);
                    data[i + 0] = 3; // intent
                    data[i + len + 0] = 55; //crc
                    data[i + len + 1] = 199;
                    data[i + len + 2] = 77;
                    data[i + len + 3] = 83;
                }
                if (name == "IEND") break;
                i += len;//data chunk


                i += 4;//crc
            }
        }
    }
}
