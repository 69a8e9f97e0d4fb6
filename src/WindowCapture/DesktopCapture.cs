/*
 * Captures a client window by copying its client area from the screen (Graphics.CopyFromScreen), so
 * it sees what is on top of the window too; it needs no hook.
 */
using System;
using System.Drawing;

namespace Velrorel.Alt1.WindowCapture
{
    public class DesktopCapture : CaptureInstance
    {
        public DesktopCapture(IntPtr hwnd) : base(hwnd)
        {
        }

        /// <summary>What lies off the screen stays black.</summary>
        public override ImageBuffer CaptureArea(Rectangle rect)
        {
            var screen = rect;
            screen.Offset(WinApiPlug.ClientPos(hwnd));
            var visible = Rectangle.Intersect(screen, ScreenReader.GetDisplayBounds());
            using (var bmp = ScreenReader.GetDisplayRegion(visible))
            {
                if (bmp == null) return null;
                var buf = new ImageBuffer(rect.Width, rect.Height, 4);
                buf.DrawBuffer(ScreenReader.BitmapToByteArray(bmp), visible.X - screen.X, visible.Y - screen.Y);
                return buf;
            }
        }
    }
}
