/*
 * Lets the user drag out an area of the screen. A borderless topmost window covers all screens
 * with a still copy of them, shaded outside the area being dragged; the label (such as "i/abc",
 * the link an upload will get) follows the cursor. On release the window closes and, once the
 * screen has been redrawn, the callback gets the area in screen coordinates. Escape or a right
 * click cancels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
    public class AreaSelector : Form
    {
        Action<Rectangle> callback;
        string label;
        Bitmap screen;
        Point start;
        Rectangle area;
        bool dragging = false;

        public static void Start(Action<Rectangle> callback, string label)
        {
            var selector = new AreaSelector(callback, label);
            selector.Show();
            selector.Activate();
        }

        AreaSelector(Action<Rectangle> callback, string label)
        {
            this.callback = callback;
            this.label = label;
            var bounds = SystemInformation.VirtualScreen;
            screen = new Bitmap(bounds.Width, bounds.Height);
            using (var g = Graphics.FromImage(screen))
            {
                g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
            }
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Bounds = bounds;
            TopMost = true;
            ShowInTaskbar = false;
            DoubleBuffered = true;
            Cursor = Cursors.Cross;
            FormClosed += (s, e) => screen.Dispose();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImageUnscaled(screen, 0, 0);
            using (var shade = new Region(ClientRectangle))
            using (var brush = new SolidBrush(Color.FromArgb(100, 0, 0, 0)))
            {
                shade.Exclude(area);
                e.Graphics.FillRegion(brush, shade);
            }
            if (dragging)
            {
                // Drawn just outside the area, so the area itself stays as on screen.
                e.Graphics.DrawRectangle(Pens.White, area.X - 1, area.Y - 1, area.Width + 1, area.Height + 1);
            }
            if (!string.IsNullOrEmpty(label))
            {
                e.Graphics.DrawString(label, Font, Brushes.White, PointToClient(Cursor.Position) + new Size(16, 16));
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                Close();
                return;
            }
            dragging = true;
            start = e.Location;
            area = new Rectangle(start, Size.Empty);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (dragging)
            {
                area = Rectangle.FromLTRB(Math.Min(start.X, e.X), Math.Min(start.Y, e.Y), Math.Max(start.X, e.X), Math.Max(start.Y, e.Y));
            }
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (!dragging)
            {
                return;
            }
            var rect = area;
            rect.Offset(Bounds.Location);
            Close();
            if (rect.Width > 0 && rect.Height > 0)
            {
                Lib.Delay(() => callback(rect), 100);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }
    }
}
