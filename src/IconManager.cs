/*
 * The tray icon. Its picture is the program icon, greyed while no game client is found, with a
 * progress bar while an image uploads (loadProgress between 0 and 1). The same picture and text
 * serve the toolbar's Alt1 button. balloontipClick handlers serve the next balloon only.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
    static class IconManager
    {
        public static NotifyIcon trayIcon;
        public static float loadProgress = 0;
        public static Bitmap trayImage;
        public static string trayText = "Alt1";
        public static readonly object imageLock = new object();
        public static event EventHandler balloontipClick;

        public static void StartUp()
        {
            trayIcon = new NotifyIcon();
            trayIcon.BalloonTipClicked += (s, e) => { var h = balloontipClick; balloontipClick = null; h?.Invoke(s, e); };
            trayIcon.BalloonTipClosed += (s, e) => balloontipClick = null;
            SetIcon();
            trayIcon.Visible = true;
        }

        public static void SetIcon()
        {
            if (trayIcon == null) return;
            var found = RsInstance.instances.Count != 0;
            var bmp = Properties.Resources.icon.ToBitmap();
            using (var g = Graphics.FromImage(bmp))
            {
                if (!found)
                {
                    g.FillRectangle(new SolidBrush(Color.FromArgb(150, 128, 128, 128)), 0, 0, bmp.Width, bmp.Height);
                }
                if (loadProgress > 0 && loadProgress < 1)
                {
                    g.FillRectangle(Brushes.Black, 0, bmp.Height - 6, bmp.Width, 6);
                    g.FillRectangle(Brushes.LimeGreen, 1, bmp.Height - 5, (bmp.Width - 2) * loadProgress, 4);
                }
            }
            lock (imageLock)
            {
                trayImage = bmp;
                trayText = "Alt1 " + Constants.releaseString + (found ? "" : " - no game client found");
            }
            trayIcon.Icon = ImageCache.BitmapToIcon(bmp);
            trayIcon.Text = trayText;
#if WPF
            Wpf.Alt1Toolbar.UpdateIcon();
#endif
        }
    }
}
