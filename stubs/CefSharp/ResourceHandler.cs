/*
 * Stands in for CefSharp's IResourceHandler and ResourceHandler: a response (status, mime type, body stream)
 * that a scheme handler factory hands back and the stand-in browser reads as the page.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace CefSharp
{
    public interface ICallback { }
    public interface IResourceReadCallback { }

    public interface IResourceHandler : IDisposable
    {
        bool Open(IRequest request, out bool handleRequest, ICallback callback);
        void GetResponseHeaders(IResponse response, out long responseLength, out string redirectUrl);
        bool Read(Stream dataOut, out int bytesRead, IResourceReadCallback callback);
        void Cancel();
    }

    public class ResourceHandler : IResourceHandler
    {
        public int StatusCode { get; set; } = 200;
        public string StatusText { get; set; } = "OK";
        public string MimeType { get; set; } = "text/html";
        public Stream Stream { get; set; }

        public static ResourceHandler FromString(string text, string mimeType = "text/html")
        {
            return FromByteArray(Encoding.UTF8.GetBytes(text), mimeType);
        }

        public static ResourceHandler FromByteArray(byte[] data, string mimeType = "text/html")
        {
            return new ResourceHandler { Stream = new MemoryStream(data), MimeType = mimeType };
        }

        public static ResourceHandler ForErrorMessage(string error, HttpStatusCode statusCode)
        {
            var handler = FromString(error, "text/plain");
            handler.StatusCode = (int)statusCode;
            handler.StatusText = statusCode.ToString();
            return handler;
        }

        public virtual bool Open(IRequest request, out bool handleRequest, ICallback callback)
        {
            handleRequest = true;
            return true;
        }

        public virtual void GetResponseHeaders(IResponse response, out long responseLength, out string redirectUrl)
        {
            response.StatusCode = StatusCode;
            response.StatusText = StatusText;
            response.MimeType = MimeType;
            responseLength = Stream == null ? 0 : Stream.Length;
            redirectUrl = null;
        }

        /// <summary>Copies the rest of the body into dataOut; false once nothing is left.</summary>
        public virtual bool Read(Stream dataOut, out int bytesRead, IResourceReadCallback callback)
        {
            var start = dataOut.Position;
            // This copies the whole rest of Stream in one call, however large, whereas CefSharp's
            // ResourceHandler fills at most dataOut's length per call.
            Stream?.CopyTo(dataOut);
            bytesRead = (int)(dataOut.Position - start);
            return bytesRead > 0;
        }

        public virtual void Cancel()
        {
        }

        public virtual void Dispose()
        {
            Stream?.Dispose();
        }
    }
}
