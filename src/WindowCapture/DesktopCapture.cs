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

        public override ImageBuffer CaptureArea(Rectangle rect)
        {
            rect.Offset(WinApiPlug.ClientPos(hwnd));
            using (var bmp = ScreenReader.GetDisplayRegion(rect))
            {
                return bmp == null ? null : ScreenReader.BitmapToByteArray(bmp);
            }
        }
    }
}
