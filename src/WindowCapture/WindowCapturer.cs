/*
 * Captures one game client (RsInstance) with its capture method, which starts as the configured one.
 * SetMethod changes it, along with the config and the old single-client capture in Default.
 * TryAutoToggle tries each method on the client and switches to one that works; TryToggleDPI sets
 * the DPI override to what a capture of the client shows. Areas are in client pixels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Velrorel.Alt1.WindowCapture
{
    public class WindowCapturer
    {
        /// <summary>The client area's size as a capture sees it; exact only where a hook tells the size of the frames.</summary>
        public struct CaptureSize
        {
            public Size size;
            public bool isExact;
        }

        readonly RsInstance rs;
        CaptureMethod method;
        CaptureInstance instance;
        int toggleAttempts = 0;

        public WindowCapturer(RsInstance rs)
        {
            this.rs = rs;
            method = Config.current.captureMethod;
        }

        public CaptureMethod GetMethod()
        {
            return method;
        }

        public void SetMethod(CaptureMethod newMethod)
        {
            Default.SetMethod(newMethod);
            lock (this)
            {
                method = newMethod;
                if (instance != null) instance.Dispose();
                instance = null;
            }
        }

        static CaptureInstance Create(CaptureMethod method, IntPtr hwnd)
        {
            if (method == CaptureMethod.Desktop) return new DesktopCapture(hwnd);
            if (method == CaptureMethod.DirectX) return new DirectXCapture(hwnd);
            if (method == CaptureMethod.OpenGL || method == CaptureMethod.Alt1Gl) return new OpenGLCapture(hwnd);
            return null;
        }

        CaptureInstance Instance()
        {
            lock (this)
            {
                if (instance == null) instance = Create(method, rs.hwnd);
                return instance;
            }
        }

        public ImageBuffer CaptureArea(Rectangle rect)
        {
            var capt = Instance();
            return capt == null ? null : capt.CaptureArea(rect);
        }

        public ImageBuffer CaptureFull()
        {
            var capt = Instance();
            return capt == null ? null : capt.CaptureFull();
        }

        public CaptureSize GetClientSize()
        {
            // No hook, so the size is that of the window's client area, in client pixels.
            var size = WinApiPlug.GetClientRect(rs.hwnd).Size;
            return new CaptureSize { size = new Size((int)Math.Round(size.Width / rs.windowScale.Width), (int)Math.Round(size.Height / rs.windowScale.Height)) };
        }

        /// <summary>
        /// Switches to the first working method when the current one does not work; without force only
        /// once per client. Nothing happens unless automatic toggling is on.
        /// </summary>
        public async Task TryAutoToggle(bool force = false)
        {
            if (!Config.current.compatibleAutoToggle) return;
            if (!force && toggleAttempts++ != 0) return;

            var methods = await DetectModesAsync();
            if (methods.Count != 0 && !methods.Contains(method))
            {
                Default.AutoToggleTo(methods[0]);
                SetMethod(methods[0]);
            }
        }

        /// <summary>The methods whose capture of the client's middle is not black, hooked ones first; desktop only when no hooked one works.</summary>
        async Task<List<CaptureMethod>> DetectModesAsync()
        {
            var methods = new List<CaptureMethod>();
            var size = GetClientSize().size;
            if (size.Width < 200 || size.Height < 200) return methods;
            var area = new Rectangle(size.Width / 2 - 200, 200, 400, 400);
            area.Intersect(new Rectangle(Point.Empty, size));

            foreach (var m in new[] { CaptureMethod.OpenGL, CaptureMethod.DirectX, CaptureMethod.Desktop })
            {
                if (m == CaptureMethod.Desktop && methods.Count != 0) break;
                using (var capt = Create(m, rs.hwnd))
                {
                    var img = await Task.Run(() => capt.CaptureArea(area));
                    if (img != null && ScreenReader.BufferBorderLuminance(img) > 10) methods.Add(m);
                }
            }
            Output.Log("Capture method autodetect: " + string.Join("", methods));
            return methods;
        }

        /// <summary>
        /// On a scaled window: a capture that holds the picture only in its top left part (the size
        /// divided by the scale) is scaled, one with the picture beyond that is not. The override
        /// follows, -1 (use the window's scale) or 1.
        /// </summary>
        public void TryToggleDPI()
        {
            if (!Config.current.compatibleAutoToggle) return;

            var scale = DpiStuff.GetWindowScale(rs.hwnd);
            var img = Lib.IsUnitScale(scale) ? null : CaptureArea(WinApiPlug.GetClientRect(rs.hwnd));
            if (img == null) return;

            int rw = (int)(img.width / scale.Width) + 10;
            int rh = (int)(img.height / scale.Height) + 10;
            if (ScreenReader.BufferBorderLuminance(img, new Rectangle(0, 0, rw, rh)) <= 10) return;
            bool notScaled = ScreenReader.BufferBorderLuminance(img, new Rectangle(rw, 0, img.width - rw, img.height)) > 10
                || ScreenReader.BufferBorderLuminance(img, new Rectangle(0, rh, rw, img.height - rh)) > 10;

            if (notScaled == (Config.current.overrideScale != -1)) return;
            Config.current.overrideScale = notScaled ? 1 : -1;
            Config.current.Invalidate();
            RsInstance.SetScaleAll(true);

            IconManager.balloontipClick += delegate (object s, EventArgs e)
            {
                SettingsWindow.ShowSettings("capture");
            };
            IconManager.trayIcon.ShowBalloonTip(2000, "DPI Scaling mode changed", "Alt1 changed DPI scaling mode as it detected different settings on you computer.\nClick for more info.", ToolTipIcon.Info);
        }
    }
}
