/*
 * A panel that shows its background image zoomed and can lay two labels over it: imgid centered
 * along the top in 14 pt bold, and datetag in the bottom-right corner in 10 pt bold. Each label is
 * drawn in black over four white copies shifted one pixel diagonally, which outlines it so it can
 * be read on any image. Setting either property repaints, and a null or empty value skips that
 * label.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Velrorel.Alt1.customControls
{
    //Panel that can have labels printed on top, used on game ui to render timing text and shortnames on image icons in lists
    class LabeledImagePanel : Panel
    {
        public LabeledImagePanel()
        {
            // Zoom scales the image to fit while keeping its aspect ratio.
            this.BackgroundImageLayout = ImageLayout.Zoom;
        }

        private string _imgid;
        public string imgid { get { return _imgid; } set { _imgid = value; Invalidate(); } }

        private string _datetag;
        public string datetag { get { return _datetag; } set { _datetag = value; Invalidate(); } }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            var g = e.Graphics;

            if (imgid != null && imgid != "")
            {
                // Fonts are created per paint and disposed after their label is drawn.
                var font = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold);
                var tsize = g.MeasureString(imgid, font);
                // The x value centers the text, e.g. width 40 and text 20 wide give 10; white
                // copies sit at x±1 with y 0 and 2, and the black copy at y 1.
                g.DrawString(imgid, font, Brushes.White, new PointF(this.Width / 2f - tsize.Width / 2 - 1, 0));
                g.DrawString(imgid, font, Brushes.White, new PointF(this.Width / 2f - tsize.Width / 2 + 1, 0));
                g.DrawString(imgid, font, Brushes.White, new PointF(this.Width / 2f - tsize.Width / 2 - 1, 2));
                g.DrawString(imgid, font, Brushes.White, new PointF(this.Width / 2f - tsize.Width / 2 + 1, 2));
                g.DrawString(imgid, font, Brushes.Black, new PointF(this.Width / 2f - tsize.Width / 2, 1));
                font.Dispose();
            }
            if (datetag != null && datetag != "")
            {
                var font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);
                var tsize = g.MeasureString(datetag, font);
                // Right-aligned: the black copy sits at (Width - w - 3, Height - h - 2) and the
                // white copies one pixel around it, e.g. a 40x40 panel with text 12x15 puts black
                // at (25,23).
                g.DrawString(datetag, font, Brushes.White, new PointF(this.Width - tsize.Width - 2, this.Height - tsize.Height - 1));
                g.DrawString(datetag, font, Brushes.White, new PointF(this.Width - tsize.Width - 4, this.Height - tsize.Height - 1));
                g.DrawString(datetag, font, Brushes.White, new PointF(this.Width - tsize.Width - 2, this.Height - tsize.Height - 3));
                g.DrawString(datetag, font, Brushes.White, new PointF(this.Width - tsize.Width - 4, this.Height - tsize.Height - 3));
                g.DrawString(datetag, font, Brushes.Black, new PointF(this.Width - tsize.Width - 3, this.Height - tsize.Height-2));
                font.Dispose();
            }
        }
    }
}
