/*
 * Draws one text label on the overlay through either GDI+ or WPF. The constructor does the sizing
 * work once: it turns the size into a pixel font, measures the text, and builds padded bounds. For
 * centred text it shifts both the bounds and the position by half the measured size. Both draw
 * methods subtract the frame origin from pos. GetBounds returns the box built in the constructor,
 * so later edits to text, size or pos leave it as it was.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velrorel.Alt1.overlay
{
    public class HighlightText : HighlightCommand
    {
        public Point pos;
        public string text;
        public Color color;
        public int size;
        public bool centered;
        public bool shadow = true;
        public Font font;

        private Rectangle bounds;
        private Size renderSize;

        public HighlightText(string itext, int isize, Point ipos, FontFamily fontfam = null, bool icentered = false)
        {
            text = itext;
            size = isize;
            pos = ipos;
            centered = icentered;
            if (fontfam == null)
                fontfam = FontFamily.GenericSansSerif;

            // The size is divided by 0.75 and rounded to get a pixel height, so a size of 12 gives
            // Round(16.0) = 16 pixels.
            font = new Font(fontfam, (float)Math.Round((size / 0.75)), GraphicsUnit.Pixel);
            renderSize = TextRenderer.MeasureText(text, font);
            bounds = new Rectangle(pos, renderSize);
            // Inflate adds 10 on every side, so a 50x20 box at (100,100) becomes a 70x40 box at
            // (90,90).
            bounds.Inflate(10, 10);

            if (centered)
            {
                // Both the bounds and pos move by half the measured size, so a 50x20 label shifts
                // by (-25,-10).
                bounds.Offset(-renderSize.Width / 2, -renderSize.Height / 2);
                pos.Offset(-renderSize.Width / 2, -renderSize.Height / 2); // offset the item's position so it should match the bounds
            }
        }

        public override void Draw(Graphics g, Rectangle frame)
        {
            Point dpos = new Point(pos.X - frame.X, pos.Y - frame.Y);
            if (shadow)
                using (var b = new SolidBrush(AreaHighlightController.NotBlack(Color.Black))) g.DrawString(text, font, b, Point.Add(dpos, new Size(1, 1)));
            using (var b = new SolidBrush(color)) g.DrawString(text, font, b, dpos);
        }

#if WPF
        public override void DrawWpf(System.Windows.Media.DrawingContext g, System.Windows.Rect frame)
        {
            var brush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));
            var dpos = new System.Windows.Point(pos.X - frame.X, pos.Y - frame.Y);

            var typeface = new System.Windows.Media.Typeface("Verdana");

            if (shadow)
            {
                var blackBrush = System.Windows.Media.Brushes.Black;
                var shadowPos = new System.Windows.Point(pos.X - frame.X + 1, pos.Y - frame.Y + 1);
                // The WPF path always uses Verdana and takes its em size from font.Size, which is
                // the pixel size worked out in the constructor.
                var shadowText = new System.Windows.Media.FormattedText(text, System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, typeface, font.Size, blackBrush, 1);
                g.DrawText(shadowText, shadowPos);
            }

            var tx = new System.Windows.Media.FormattedText(text, System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, typeface, font.Size, brush, 1);
            g.DrawText(tx, dpos);
        }
#endif

        public override Rectangle GetBounds()
        {
            return bounds;
        }
    }
}
