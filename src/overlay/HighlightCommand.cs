/*
 * Defines the drawable highlights shared by both overlay windows. Each command knows its screen
 * bounds and can draw itself with GDI+ or WPF, offset by the frame the window currently covers. A
 * command lives three seconds from creation; the windows remove it once that time passes, adding
 * ten seconds while it is frozen. Its group, zIndex and frozenState are set by the controllers,
 * which group, stack and hide commands and defer their removal.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Drawing;
using System.Windows.Media.Imaging;
using DColor = System.Drawing.Color;
using WColor = System.Windows.Media.Color;

namespace Velrorel.Alt1.overlay
{
    public abstract class HighlightCommand
    {
        /// <summary>
        /// normal means visible and removable at once; every other value counts as frozen for
        /// IsFrozen and extends the command's life.
        /// </summary>
        public CommandState frozenState = CommandState.normal;

        public string group = null;
        public int zIndex = 0;

        /// <summary>
        /// Expiry time in Lib.Time() milliseconds, compared against the current time by the
        /// windows' cleanup.
        /// </summary>
        public long time;

        public HighlightCommand()
        {
            this.time = Lib.Time() + 3000;
        }

        /// <summary>
        /// Screen-space box the windows union to size themselves; a command outside the window
        /// forces a resize.
        /// </summary>
        public abstract System.Drawing.Rectangle GetBounds();


        /// <summary>
        /// frame is the window's screen area; implementations subtract its origin to draw in window
        /// coordinates.
        /// </summary>
        public abstract void Draw(System.Drawing.Graphics g, System.Drawing.Rectangle frame);
#if WPF
        public abstract void DrawWpf(System.Windows.Media.DrawingContext g, System.Windows.Rect frame);
#endif

        public bool IsFrozen()
        {
            return frozenState != CommandState.normal;
        }
    }

    /// <summary>
    /// Named group with a frozen flag, stored by name in the controllers' groups dictionary.
    /// </summary>
    public class HighlightGroup
    {
        public string name;

        public bool frozen;

        public HighlightGroup(string name)
        {
            this.name = name;
            this.frozen = false;
        }
    }

    class HighlightImage : HighlightCommand
    {
        public System.Drawing.Image img;
#if WPF
        public BitmapImage wpfimg; //BitmapImage
#endif
        public Rectangle bounds;

        public HighlightImage(Rectangle ibounds, System.Drawing.Image iimg)
        {
            img = iimg;
            bounds = ibounds;
#if WPF
            wpfimg = null;
#endif
        }

        public override void Draw(System.Drawing.Graphics g, Rectangle frame)
        {
            g.DrawImage(img, new Rectangle(bounds.X - frame.X, bounds.Y - frame.Y, bounds.Width, bounds.Height));
        }

#if WPF
        public override void DrawWpf(System.Windows.Media.DrawingContext g, System.Windows.Rect frame)
        {
            // The System.Drawing image is converted on the first WPF draw, and the result is
            // reused afterwards.
            var area = AreaHighlightWpf.ConvertRect(bounds);
            if (wpfimg == null)
                wpfimg = Lib.BitmapToImageSource(img);
            g.DrawImage(wpfimg, new System.Windows.Rect(area.X - frame.X, area.Y - frame.Y, area.Width, area.Height));
        }
#endif

        public override Rectangle GetBounds()
        {
            return bounds;
        }
    }

    class HighlightLine : HighlightCommand
    {
        public Point pos1;
        public Point pos2;
        public DColor color;
        public int width;
        public Rectangle bounds;
        public HighlightLine(Point ipos1, Point ipos2, int iwidth)
        {
            pos1 = ipos1;
            pos2 = ipos2;
            width = iwidth;
            // Box spanning both endpoints, grown by the pen width on every side so a thick stroke
            // stays inside. Example: (10,10)-(50,20) with width 3 gives (10,10,40,10), inflated to
            // (7,7,46,16).
            bounds = new Rectangle(Math.Min(pos1.X, pos2.X), Math.Min(pos1.Y, pos2.Y), Math.Abs(pos1.X-pos2.X), Math.Abs(pos1.Y - pos2.Y));
            bounds.Inflate(width, width);
        }
        public override void Draw(System.Drawing.Graphics g, Rectangle frame)
        {
            var p = new Pen(color, width);
            g.DrawLine(p, pos1.X-frame.X, pos1.Y-frame.Y, pos2.X - frame.X, pos2.Y - frame.Y);
            p.Dispose();
        }

#if WPF
        public override void DrawWpf(System.Windows.Media.DrawingContext g, System.Windows.Rect frame)
        {
            var p = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(WColor.FromArgb(color.A, color.R, color.G, color.B)), width);
            g.DrawLine(p, new System.Windows.Point(pos1.X - frame.X, pos1.Y - frame.Y), new System.Windows.Point(pos2.X - frame.X, pos2.Y - frame.Y));
        }
#endif

        public override Rectangle GetBounds()
        {
            return bounds;
        }
    }

    class HighlightRect : HighlightCommand
    {
        public Rectangle rect;
        public DColor color;
        public int lineWidth;

        public HighlightRect(Rectangle irect, int ilineWidth)
        {
            rect = irect;
            lineWidth = ilineWidth;
        }
        public override void Draw(System.Drawing.Graphics g, Rectangle frame)
        {
            // Fills four bands of lineWidth lying inside rect (top, left, right, bottom), so the
            // outline never extends beyond GetBounds. Example: rect (100,100,50,30), lineWidth 2
            // and frame origin (90,90) put the right band at x 58 (10 + 50 − 2), 2×30 in size.
            var p = new SolidBrush(color);
            g.FillRectangle(p, rect.X - frame.X, rect.Y - frame.Y, rect.Width, lineWidth);
            g.FillRectangle(p, rect.X - frame.X, rect.Y - frame.Y, lineWidth, rect.Height);
            g.FillRectangle(p, rect.X - frame.X + rect.Width - lineWidth, rect.Y - frame.Y, lineWidth, rect.Height);
            g.FillRectangle(p, rect.X - frame.X, rect.Y - frame.Y + rect.Height - lineWidth, rect.Width, lineWidth);
            p.Dispose();
        }

#if WPF
        public override void DrawWpf(System.Windows.Media.DrawingContext g, System.Windows.Rect frame)
        {
            System.Windows.Media.Pen p = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(WColor.FromArgb(color.A, color.R, color.G, color.B)), lineWidth);
            // The half-pixel offset and one-pixel-smaller size centre a 1-wide pen on the edge
            // pixels, matching the GDI+ bands; wider pens straddle the path, half inside and half
            // outside.
            g.DrawRectangle(null, p, new System.Windows.Rect(rect.X - frame.X + 0.5, rect.Y - frame.Y + 0.5, Math.Max(0, rect.Width-1), Math.Max(0, rect.Height-1)));
        }
#endif

        public override Rectangle GetBounds()
        {
            return rect;
        }
    }

}
