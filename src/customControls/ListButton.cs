/*
 * A panel drawn as a list entry: an optional icon at the left, centered text, an optional
 * horizontal band marking the active entry, and a hover glow that follows the mouse. The
 * background copies the parent's painting so the control looks transparent. Mouse handlers update
 * hovered and hoverpos and invalidate, and the paint methods read them. Because each mouse move
 * repaints, double buffering keeps this from flickering.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Velrorel.Alt1.customControls
{
    //Listbutton which can have image, animated hover bar.
    public class ListButton : Panel
    {
        /// <summary>
        /// Public state written by the mouse handlers; hoverpos is in control coordinates and keeps
        /// the last position after the mouse leaves.
        /// </summary>
        public bool hovered = false;
        public Point hoverpos;

        private Color _hoverColor;
        public Color hoverColor { get { return _hoverColor; } set { _hoverColor = value; Invalidate(); } }

        private string _appText;
        public string appText { get { return _appText; } set { _appText = value; Invalidate(); } }

        private Image _icon;
        public Image icon { get { return _icon; } set { _icon = value; Invalidate(); } }

        private bool _spaceImg;
        /// <summary>
        /// When set, the text is shifted right to leave room for the icon.
        /// </summary>
        public bool spaceImg { get { return _spaceImg; } set { _spaceImg = value; Invalidate(); } }

        private Color _activeColor;
        /// <summary>
        /// Color.Transparent means no active band is drawn.
        /// </summary>
        public Color activeColor { get { return _activeColor; } set { _activeColor = value; Invalidate(); } }

        public ListButton()
        {
            DoubleBuffered = true;
            MouseEnter += ListButton_MouseEnter;
            MouseLeave += ListButton_MouseLeave;
            MouseMove += ListButton_MouseMove;

            this.Width = 75;
            this.Height = 24;
            this.hoverColor = Color.FromArgb(100, 100, 100);
            this.Font = new Font(FontFamily.GenericSansSerif, 10);
            this.activeColor = Color.Transparent;
        }

        private void ListButton_MouseMove(object sender, MouseEventArgs e)
        {
            this.hoverpos = e.Location;
            Invalidate();
        }

        private void ListButton_MouseLeave(object sender, EventArgs e)
        {
            this.hovered = false;
            Invalidate();
        }

        private void ListButton_MouseEnter(object sender, EventArgs e)
        {
            this.hovered = true;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;

            var tsize = g.MeasureString(this.appText, Font);//determine size of text so it can be centered horizontally and vertically
            var tx = 0;
            var ish = this.Height * 3 / 4;//icon is image height with some space
            // Widening tsize by ish and adding ish to x moves the text center right by ish/2: at
            // height 24, ish is 18, so the text shifts 9 px.
            if (spaceImg)
            {
                tsize.Width += ish;
                tx = ish;
            }

            if (icon != null)
            {
                // A square icon ish wide, inset Height/8 from the left and centered vertically.
                g.DrawImage(this.icon, new Rectangle(this.Height / 8, this.Height / 2 - ish / 2, ish, ish));
            }
            g.DrawString(this.appText, Font, Brushes.Black, tx + this.Width / 2 - tsize.Width/2, this.Height / 2 - tsize.Height/2);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            var g = e.Graphics;

            //draw parent background to make the panel transparent
            if (Parent != null)
            {
                var gcon = e.Graphics.BeginContainer();
                // Same parent-copy step as the panel background: shift into parent coordinates,
                // paint the parent, then restore.
                e.Graphics.TranslateTransform(-Left, -Top);
                var clip = e.ClipRectangle;
                clip.Offset(this.Left, this.Top);
                var pevent = new PaintEventArgs(e.Graphics, clip);
                InvokePaintBackground(this.Parent, pevent);
                InvokePaint(this.Parent, pevent);
                e.Graphics.EndContainer(gcon);
            }
            else
            {
                using (var white = new SolidBrush(Color.White)) e.Graphics.FillRectangle(white, 0, 0, this.Width, this.Height);
            }

            //when app active/ui is showing app, full width bar below
            if (activeColor != Color.Transparent)
            {
                // Runs horizontally from activeColor at about 100/255 of its alpha (255 becomes
                // 100) to full activeColor. The blend ramps in over the first 30%, holds to 70%,
                // then ramps back out at the right edge.
                var activeGrad = new LinearGradientBrush(ClientRectangle, Color.FromArgb(activeColor.A * 100 / 255,activeColor.R,activeColor.G,activeColor.B), activeColor, 0f);
                var cb = new Blend();
                cb.Positions = new[] { 0, 0.3f, 0.7f, 1 };
                cb.Factors = new[] { 0f, 1, 1, 0 };
                activeGrad.Blend = cb;
                // Inset by 1 px on each side.
                g.FillRectangle(activeGrad, 1, 1, Width-2,Height-2);
                activeGrad.Dispose();
            }

            //draw hover glow 
            if (hovered)
            {
                // The glow's end colors use 10/255 and 60/255 of the hover alpha, e.g. 255 gives
                // 10 and 60.
                var bck = Color.FromArgb(hoverColor.A * 10 / 255, hoverColor.R, hoverColor.G, hoverColor.B);
                var bci = Color.FromArgb(hoverColor.A * 60 / 255, hoverColor.R, hoverColor.G, hoverColor.B);

                /*
                 *draw horizontal hover light, the gradient center follows the hover position
                 */
                var hp = 0.5f + (hoverpos.X - (Width / 2)) / (float)Width / 3;

                // hp is the center of the bright band and moves a third as far as the pointer,
                // relative to the width: at width 90, x = 90 gives about 0.667 and x = 0 gives
                // about 0.333.
                var hoverGrad = new LinearGradientBrush(ClientRectangle, bck, bci, 0f);
                var cb = new Blend();
                // For pointer positions inside the control, hp ± 0.2 stays between 0.133 and
                // 0.867, so the blend positions keep increasing within 0..1.
                cb.Positions = new[] { 0, hp - 0.2f, hp + 0.2f, 1 };
                cb.Factors = new[] { 0f, 1, 1, 0 };
                hoverGrad.Blend = cb;

                g.FillRectangle(hoverGrad, ClientRectangle);
                hoverGrad.Dispose();
            }
        }
    }
}
