/*
 * Debug view of the OCR. Between StartCapture and Create, each character that OCR reads while
 * OCR.debugOutput is on is kept with its pixels and what was read there (the character and its
 * score, or "?" where reading stopped); Create shows them enlarged in a window of its own.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

namespace Velrorel.Alt1.debugUtil
{
    public class FontDecoderOverview : Form
    {
        static List<KeyValuePair<Bitmap, string>> captured = new List<KeyValuePair<Bitmap, string>>();
        static bool capturing = false;

        public static void StartCapture()
        {
            lock (captured)
            {
                captured.Clear();
                capturing = true;
            }
        }

        public static void Add(ImageBuffer buf, Rectangle area, string text)
        {
            area.Intersect(new Rectangle(0, 0, buf.width, buf.height));
            if (!capturing || area.IsEmpty) return;
            var bmp = ScreenReader.ByteArrayToBitmap(buf, area);
            lock (captured)
            {
                captured.Add(new KeyValuePair<Bitmap, string>(bmp, text));
            }
        }

        /// <summary>Ends the capture and shows what it holds, on a thread of its own.</summary>
        public static void Create(string title = "")
        {
            List<KeyValuePair<Bitmap, string>> items;
            lock (captured)
            {
                items = new List<KeyValuePair<Bitmap, string>>(captured);
                capturing = false;
            }
            if (items.Count == 0) return;
            var thread = new Thread(() => Application.Run(new FontDecoderOverview(title, items)));
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        FontDecoderOverview(string title, List<KeyValuePair<Bitmap, string>> items)
        {
            Text = "Font decoder " + title;
            Size = new Size(600, 400);
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            foreach (var item in items)
            {
                var zoomed = new Bitmap(item.Key.Width * 4, item.Key.Height * 4);
                using (var g = Graphics.FromImage(zoomed))
                {
                    g.InterpolationMode = InterpolationMode.NearestNeighbor;
                    g.DrawImage(item.Key, 0, 0, zoomed.Width, zoomed.Height);
                }
                panel.Controls.Add(new PictureBox { Image = zoomed, Size = zoomed.Size });
                panel.Controls.Add(new Label { Text = item.Value, AutoSize = true });
            }
            Controls.Add(panel);
        }
    }
}
