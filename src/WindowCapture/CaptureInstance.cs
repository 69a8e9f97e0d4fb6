/*
 * One way of capturing a game client window's pixels (see CaptureMethod). Areas are in the client
 * area's own pixels and come back as 4 byte a pixel buffers, or null when nothing could be taken.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Velrorel.Alt1.WindowCapture
{
    public abstract class CaptureInstance : IDisposable
    {
        public readonly IntPtr hwnd;

        public CaptureInstance(IntPtr hwnd)
        {
            this.hwnd = hwnd;
        }

        public abstract ImageBuffer CaptureArea(Rectangle rect);

        public List<ImageBuffer> CaptureMulti(List<Rectangle> rects)
        {
            return rects.ConvertAll(CaptureArea);
        }

        /// <summary>The whole client area.</summary>
        public ImageBuffer CaptureFull()
        {
            return CaptureArea(new Rectangle(Point.Empty, WinApiPlug.GetClientRect(hwnd).Size));
        }

        public virtual void Dispose()
        {
        }
    }
}
