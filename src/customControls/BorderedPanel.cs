/*
 * A panel painted as a rounded rectangle with a linear gradient fill and a border, drawn over a
 * copy of its parent's painting so the area outside the corners looks transparent. All drawing
 * happens in OnPaintBackground, so child controls paint on top of the shape. Every style property
 * repaints when set, and radius and border width are held at a minimum of 1. The outline comes
 * from Lib.RoundedRect, built from the size, radius and border width.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Velrorel.Alt1.customControls
{
    //rounded corner panel that could also contain elements inside 
    public class BorderedPanel : Panel
    {
        private float _borderRadius;
        private float _borderWidth;
        private Color _borderColor;
        private Color _gradientStart;
        private Color _gradientEnd;
        private float _gradientAngle;

        public BorderedPanel()
        {
            // Both the gradient rectangle and the outline depend on the full size, so any resize
            // needs a full repaint.
            this.SizeChanged += (s, e) =>
            {
                this.Invalidate();
            };
            InitializeComponent();
            // Defaults: a light gray gradient running from top to bottom (angle 90), radius 10 and
            // a 1 px black border.
            this._gradientEnd = Color.FromArgb(210, 210, 210);
            this._gradientStart = Color.FromArgb(240, 240, 240);
            this._borderRadius = 10;
            this._borderWidth = 1;
            this._borderColor = Color.Black;
            this._gradientAngle = 90;
            this.BackColor = Color.Transparent;
        }

        public float borderRadius
        {
            get { return _borderRadius; }
            set
            {
                // Values below 1 are raised to 1, e.g. 0 or -5 become 1.
                _borderRadius = Math.Max(1, value);
                Invalidate();
            }
        }

        public float borderWidth
        {
            get { return _borderWidth; }
            set
            {
                // Clamped the same way, so the pen is never thinner than 1.
                _borderWidth = Math.Max(1, value);
                Invalidate();
            }
        }

        public Color borderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                Invalidate();
            }
        }

        public Color gradientStart
        {
            get { return _gradientStart; }
            set
            {
                _gradientStart = value;
                Invalidate();
            }
        }

        public Color gradientEnd
        {
            get { return _gradientEnd; }
            set
            {
                _gradientEnd = value;
                Invalidate();
            }
        }

        public float gradientAngle
        {
            get { return _gradientAngle; }
            set
            {
                _gradientAngle = value;
                Invalidate();
            }

        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            //draw parent background to make the panel transparent
            if (this.Parent != null)
            {
                // The container scopes the translate below, so EndContainer undoes it before the
                // panel draws its own shape.
                var gcon = e.Graphics.BeginContainer();
                // Shifts drawing so the parent paints in its own coordinates; the clip is offset
                // to match, e.g. a panel at (50,20) turns clip (0,0,10,10) into (50,20,10,10).
                e.Graphics.TranslateTransform(-this.Left, -this.Top);
                var clip = e.ClipRectangle;
                clip.Offset(this.Left, this.Top);
                var pevent = new PaintEventArgs(e.Graphics, clip);
                // Both the background and the paint step are run, so the parent's custom drawing
                // also shows through.
                this.InvokePaintBackground(this.Parent, pevent);
                this.InvokePaint(this.Parent, pevent);
                e.Graphics.EndContainer(gcon);
            }
            else
            {
                // With no parent there is nothing to copy, so plain white stands in behind the
                // shape.
                using (var white = new SolidBrush(Color.White)) e.Graphics.FillRectangle(white, 0, 0, this.Width, this.Height);
            }

            var path = Lib.RoundedRect(this.Size, this.borderRadius, this.borderWidth);

            var pen = new Pen(this.borderColor, this.borderWidth);
            // The brush spans the whole client area; at angle 90 gradientStart is at the top and
            // gradientEnd at the bottom.
            var brush = new LinearGradientBrush(new Rectangle(0, 0, this.Width, this.Height), this.gradientStart, this.gradientEnd, this.gradientAngle);
            e.Graphics.FillPath(brush, path);
            e.Graphics.DrawPath(pen, path);
            // The pen, brush and path are created on every paint and disposed here.
            pen.Dispose();
            brush.Dispose();
            path.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        private System.ComponentModel.IContainer components;
    }
}
