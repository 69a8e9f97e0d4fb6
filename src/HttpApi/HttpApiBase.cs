/*
 * The alt1api that app pages reach at http(s)://alt1api/...: CallApi answers a request from the
 * main frame of an app window, or throws an HttpApiException, which becomes an error response.
 * pixel/getregion serves a region of the game client in client coordinates (query x, y, w, h) as
 * png, jpeg, bmp or raw BGRA bytes (format): captured now, or with bindid taken from the image
 * bound to the window under that id. It needs the Pixel permission.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Web;
using CefSharp;
using Velrorel.Alt1.BoundObject;

namespace Velrorel.Alt1.HttpApi
{
    class HttpApiMeta
    {
        public IFrame frame;
        public Uri frameUri;
        public NisBrowser boundwindow;
    }

    class HttpApiException : Exception
    {
        public HttpApiException(string message) : base(message)
        {
        }

        public IResourceHandler toHttpResponse()
        {
            return ResourceHandler.ForErrorMessage(Message, HttpStatusCode.BadRequest);
        }
    }

    class HttpApiBase
    {
        static readonly ImageFormat[] imageFormats = { ImageFormat.Png, ImageFormat.Jpeg, ImageFormat.Bmp };

        public static IResourceHandler CallApi(Uri uri, HttpApiMeta meta)
        {
            if (uri.AbsolutePath != "/pixel/getregion")
            {
                throw new HttpApiException("unknown api: " + uri.AbsolutePath);
            }
            var wnd = meta.boundwindow;
            if (wnd == null || !wnd.CheckPermission(Permission.Pixel))
            {
                throw new HttpApiException("no pixel permission");
            }
            var query = HttpUtility.ParseQueryString(uri.Query);
            var rect = new Rectangle(ReadInt(query, "x"), ReadInt(query, "y"), ReadInt(query, "w"), ReadInt(query, "h"));
            GetRegionFormat format;
            if (!Enum.TryParse(query["format"] ?? "png", out format) || !Enum.IsDefined(typeof(GetRegionFormat), format))
            {
                throw new HttpApiException("unknown format");
            }

            ImageBuffer img;
            if (query["bindid"] != null)
            {
                BoundImage bound;
                if (!wnd.boundBitmaps.TryGetValue(ReadInt(query, "bindid"), out bound))
                {
                    throw new HttpApiException("no image bound under this id");
                }
                img = bound.buffer;
                rect.Offset(-bound.area.X, -bound.area.Y);
            }
            else
            {
                if (wnd.linkedRs == null)
                {
                    throw new HttpApiException("no game client linked");
                }
                img = wnd.linkedRs.capturer.CaptureArea(rect);
                rect.Location = Point.Empty;
            }
            if (img == null || rect.Width <= 0 || rect.Height <= 0 || !new Rectangle(0, 0, img.width, img.height).Contains(rect))
            {
                throw new HttpApiException("region not available");
            }

            if (format == GetRegionFormat.raw)
            {
                return ResourceHandler.FromByteArray(img.Clone(rect).data, "application/octet-stream");
            }
            using (var bmp = ScreenReader.ByteArrayToBitmap(img, rect))
            using (var stream = new MemoryStream())
            {
                bmp.Save(stream, imageFormats[(int)format]);
                return ResourceHandler.FromByteArray(stream.ToArray(), "image/" + format);
            }
        }

        static int ReadInt(NameValueCollection query, string name)
        {
            int value;
            if (!int.TryParse(query[name], out value))
            {
                throw new HttpApiException("missing or invalid " + name);
            }
            return value;
        }
    }
}
