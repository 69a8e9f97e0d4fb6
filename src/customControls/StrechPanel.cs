/*
 * A panel that fills with BackColor and then repeats BackgroundImage along one axis. Each copy is
 * scaled to fill the other axis with the image's aspect ratio kept. By default tiles run left to
 * right at full height; with vertical set they run top to bottom at full width. With lazyDraw set
 * only the fill is drawn.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace Velrorel.Alt1.customControls
{
    public class StrechPanel : Panel
    {
        public bool vertical { get; set; }
        public bool lazyDraw = false;

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            using (var back = new SolidBrush(this.BackColor)) e.Graphics.FillRectangle(back, 0, 0, this.Width, this.Height);

            if (!lazyDraw && this.BackgroundImage != null)
            {
                if (!vertical)
                {
                    // E.g. a 10x20 image in a 40-high panel gives round(40/20*10) = 20, so tiles
                    // start at x 0, 20, 40, and so on; the last tile may run past the edge and be
                    // clipped.
                    var twidth = (int)Math.Round(this.Height / (float)this.BackgroundImage.Height * this.BackgroundImage.Width);
                    // A width below 1 would make the loop step 0 and never end.
                    if (twidth < 1) return;
                    using (ImageAttributes wrapMode = new ImageAttributes())
                    {
                        // With TileFlipXY, pixels sampled just past the image edge while scaling
                        // come from a mirrored copy instead of being blank, so tile seams do not
                        // fade.
                        wrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                        for (int i = 0; i < this.Width; i += twidth)
                        {

                            e.Graphics.DrawImage(this.BackgroundImage, new Rectangle(i, 0, twidth, this.Height), 0, 0, this.BackgroundImage.Width, this.BackgroundImage.Height, GraphicsUnit.Pixel, wrapMode);
                        }
                    }
                }
                else
                {
                    var theight = (int)Math.Round(this.Width / (float)this.BackgroundImage.Width * this.BackgroundImage.Height);
                    if (theight < 1) return;
                    using (ImageAttributes wrapMode = new ImageAttributes())
                    {
                        wrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                        for (int i = 0; i < this.Height; i += theight)
                        {

                            e.Graphics.DrawImage(this.BackgroundImage, new Rectangle(0, i, this.Width, theight), 0, 0, this.BackgroundImage.Width, this.BackgroundImage.Height, GraphicsUnit.Pixel, wrapMode);
                        }
                    }
                }
            }
        }
    }
}
