/*
 * Keeps a borderless, click-through window above the game and paints timed highlight commands on
 * it. OldHighlightApi builds each command with an absolute expiry and hands it to the shared
 * controller. The form's timer and OnPaint both run CleanCommands to drop expired entries, then
 * repaint and schedule the next wake-up for the earliest remaining expiry. The command list is
 * shared across threads under the controller's reader-writer lock. The window refits itself to the
 * union of all command bounds and closes after ten seconds with nothing to draw.
 */
using Squirrel;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Threading;
using System.Timers;
using Timer = System.Windows.Forms.Timer;
using Velrorel.Alt1.menus;

namespace Velrorel.Alt1.overlay
{
    /// <summary>
    /// The highlight form is an invisible form that covers a large screen area above Alt1 windows.
    /// The following commands can be draw in the highlight area:
    /// - Rectangles
    /// - Text
    /// - (Solid) colors
    /// - (Image) data
    /// 
    /// When receving a draw command that's outside of the frame, it will jump outside the normal frame.
    /// 
    /// Only one highlight area should exist at any time, and draw commands can be sent from other threads.
    /// </summary>
    public class AreaHighlight : Form
    {
        /// <summary>
        /// Time of the last paint that had at least one command, or zero before any such paint. It
        /// drives the ten-second idle close and enables the position check in
        /// AreaHighlight_LocationChanged.
        /// </summary>
        long lastDraw = 0;

        Rectangle bounds;//The current rectangle in which we operate

        AreaHighlightController controller;

        /// <summary>
        /// A timer control managing removing commands.
        /// </summary>
        public Timer drawTimer;

        /// <summary>
        /// Handle returned by WindowTracker.PinWindow, set once in SetTopmost and released when the
        /// form closes.
        /// </summary>
        WindowTracker pinlink;

        /// <summary>
        /// Set on close so that a late HandleCreated callback does not pin the window again.
        /// </summary>
        bool closing = false;

        public AreaHighlight( AreaHighlightController controller)
        {
            Output.Log("starting overlay on:" + Thread.CurrentThread.ManagedThreadId + " " + Thread.CurrentThread.Name);

            this.controller = controller;

            StartPosition = FormStartPosition.Manual;
            bounds = ScreenReader.GetDisplayBounds();
            Size = bounds.Size;
            // Parked far off-screen until a paint moves the window onto bounds.
            Location = new Point(-10000, -10000);

            Text = "Alt1 overlay";
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.None;
            // Black is the transparency key, so pure-black pixels on this form show the windows
            // beneath it.
            this.TransparencyKey = this.BackColor = Color.Black;

            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);

            LocationChanged += AreaHighlight_LocationChanged;
            KeyPress += AreaHighlight_KeyPress;
            FormClosed += AreaHighlight_FormClosed;

            drawTimer = new Timer();
            drawTimer.Tick += t_Tick;

            // Arms the first tick from the earliest expiry already in the list, or from the idle
            // deadline if the list is empty.
            setTimer(CleanCommands(Lib.Time()));

            Show();
            // SetTopmost needs a window handle, so it waits for HandleCreated when Show has not
            // made one yet.
            if (IsHandleCreated) this.SetTopmost();
            else HandleCreated += (s, e) => { this.SetTopmost(); };
        }
        
        /// <summary>
        /// Wakes 20 ms past nextdraw, because CleanCommands drops a command only once the time is
        /// strictly past its end. An infinite nextdraw means nothing is pending, so the idle
        /// deadline lastDraw + 10000 is used instead. Example: lastDraw 1000, now 5000 and nothing
        /// pending gives 11000 - 5000 + 20 = 6020 ms. A deadline already passed clamps to 1 ms.
        /// </summary>
        private void setTimer(double nextdraw)
        {
            var current = Lib.Time();
            var wait = double.IsInfinity(nextdraw) ? lastDraw + 10000 : nextdraw;
            drawTimer.Interval = (int)Math.Max(1, wait - current + 20);
            drawTimer.Start();
        }

        void SetTopmost()
        {
            if (pinlink == null && !closing)
            {
                pinlink = WindowTracker.PinWindow(Handle, controller.instance.hwnd, false, true, false);
            }

            var style = WinApiPlug.GetWindowLong(Handle, WinApiPlug.GWL.EXSTYLE);
            style |= 0x80;//WS_EX_TOOLWINDOW
            WinApiPlug.SetWindowLong(Handle, WinApiPlug.GWL.EXSTYLE, style);
        }

        /// <summary>
        /// Prunes expired commands. If any were removed, it requests a repaint and leaves
        /// rescheduling to OnPaint. Otherwise it closes once the list is empty and ten seconds have
        /// passed since the last non-empty paint. If neither applies, passing the current time to
        /// setTimer gives an interval of about 20 ms.
        /// </summary>
        void t_Tick(object sender, EventArgs e)
        {
            var current = Lib.Time();
            var next = CleanCommands(current);

            if (controller.invalidated)
            {
                Invalidate();
                return;
            }

            if (double.IsInfinity(next) && lastDraw + 10000 <= current)
            {
                Close();
                if (drawTimer != null) drawTimer.Enabled = false;
            }
            else
            {
                setTimer(Lib.Time());
            }
        }

        /// <summary>
        /// Releases the pin, then unhooks, stops and disposes the timer.
        /// </summary>
        void AreaHighlight_FormClosed(object sender, FormClosedEventArgs e)
        {
            closing = true;
            if (pinlink != null)
            {
                WindowTracker.UnpinWindow(pinlink);
                pinlink = null;
            }
            if (drawTimer != null)
            {
                drawTimer.Tick -= t_Tick;
                drawTimer.Enabled = false;
                drawTimer.Dispose();
            }
        }

        void AreaHighlight_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Escape)
            {
                Close();
            }
        }

        /// <summary>
        /// After the first non-empty paint, any move away from bounds is undone, because Draw
        /// offsets assume the window sits exactly at bounds.
        /// </summary>
        void AreaHighlight_LocationChanged(object sender, EventArgs e)
        {
            if (lastDraw != 0 && Location != bounds.Location)
            {
                Output.Log("overlay forced back to position");
                Location = bounds.Location;
            }
        }

        /// <summary>
        /// Remove old commands.
        /// </summary>
        /// <returns>The time the next command to remove is expected. </returns>
        double CleanCommands(long currentTime)
        {
            var next = double.PositiveInfinity;
            controller.rwlock.EnterWriteLock();
            try
            {
                // Walks backwards so that RemoveAt does not shift entries still to be visited.
                // Null entries are dropped without asking for a repaint.
                for (var i = controller.commands.Count - 1; i >= 0; i--)
                {
                    var command = controller.commands[i];
                    if (command == null)
                    {
                        controller.commands.RemoveAt(i);
                        continue;
                    }
                    // Any state other than unfrozen keeps a command ten seconds past its time.
                    // Example: time 5000 and frozen gives end 15000.
                    var end = command.time + (command.IsFrozen() ? 10000 : 0);

                    // Removing a visible command sets invalidated, so the next tick repaints
                    // instead of rescheduling.
                    if (currentTime > end)
                    {
                        controller.commands.RemoveAt(i);
                        controller.invalidated = true;
                        continue;
                    }
                    // Tracks the earliest end among the survivors; it stays infinite when the list
                    // ends up empty.
                    next = Math.Min(next, end);
                }
            }
            finally
            {
                controller.rwlock.ExitWriteLock();
            }
            return next;
        }

        /// <summary>
        /// Clears invalidated before pruning, so only removals made after this point force another
        /// repaint. It then refits the window, draws in zIndex order and reschedules the timer for
        /// the earliest expiry.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            controller.invalidated = false;
            var firstDraw = lastDraw == 0;
            var current = Lib.Time();
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;

            var next = CleanCommands(current);
            controller.rwlock.EnterReadLock();
            try
            {
                var bounding = Rectangle.Empty;
                foreach (var line in controller.commands)
                {
                    // Union of every command's screen-space bounds, left empty when there are no
                    // commands.
                    if (bounding == Rectangle.Empty) bounding = line.GetBounds();
                    else bounding = Rectangle.Union(bounding, line.GetBounds());
                }

                var inflatedbounds = Rectangle.Inflate(bounding, 100, 100);

                // Refits when a command lies outside the window, or when the window is more than
                // 250000 square pixels larger than the commands plus a 100 px margin. Example: a
                // 1920x1080 window (2073600) holding one 100x100 rect (300x300 = 90000 with
                // margin) shrinks to that area, clipped to the display.
                if (!bounds.Contains(bounding) || (bounds.Width * bounds.Height - 250000 > inflatedbounds.Width * inflatedbounds.Height))
                {
                    if (bounding != Rectangle.Empty)
                    {
                        bounding.Inflate(100, 100);
                        bounding.Intersect(ScreenReader.GetDisplayBounds());
                    }
                    bounds = bounding;
                    Bounds = bounds;
                }

                // OrderBy is stable, so higher zIndex paints on top and equal zIndex keeps list
                // order. Passing bounds lets each command turn screen coordinates into window
                // coordinates.
                foreach (var line in controller.commands.OrderBy(q => q.zIndex))
                {
                    // Commands in the frozenCreated state still shape bounds and expiry but are
                    // not drawn.
                    if (line.frozenState == CommandState.frozenCreated) continue;
                    line.Draw(e.Graphics, bounds);
                }

                if (controller.commands.Count != 0) { lastDraw = current; }
            }
            finally
            {
                controller.rwlock.ExitReadLock();
            }

            if (Config.current.debugDraw)
            {
                var rect = new Pen(Color.DarkGreen);
                rect.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;

                e.Graphics.DrawRectangle(rect, new Rectangle(0, 0, Size.Width - 1, Size.Height - 1));
            }
            setTimer(next);
            // If lastDraw was still zero when this paint began, Bounds is reapplied so the window
            // leaves its off-screen starting point.
            if (firstDraw) Bounds = bounds;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // WS_EX_TRANSPARENT, added together with the other extended-style bit, lets mouse
            // input pass through the overlay to the game.
            int wl = WinApiPlug.GetWindowLong(Handle, WinApiPlug.GWL.EXSTYLE);
            wl = wl | 0x80000 | WinApiPlug.GWL_EX.WS_EX_TRANSPARENT;
            WinApiPlug.SetWindowLong(Handle, WinApiPlug.GWL.EXSTYLE, wl);
        }

        protected override bool ShowWithoutActivation => true;

    }

    /// <summary>
    /// Base for one timed drawing. time is the absolute expiry, 3000 ms after creation unless
    /// overwritten. Subclasses report screen-space bounds and draw relative to the overlay's frame.
    /// </summary>
    public class HighlightCommand
    {
        public CommandState frozenState = CommandState.unfrozen;
        public string group = null;
        public int zIndex = 0;
        public long time = 0;
        public HighlightCommand()
        {
            time = Lib.Time() + 3000;//3000ms
        }

        public bool IsFrozen()
        {
            return (frozenState != CommandState.unfrozen);
        }

        public virtual Rectangle GetBounds()
        {
            return Rectangle.Empty;
        }

        public virtual void Draw(Graphics g, Rectangle frame)
        {

        }
    }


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
        public Image img;
        public Rectangle bounds;
        public HighlightImage(Rectangle ibounds, Image iimg) : base()
        {
            img = iimg;
            bounds = ibounds;
        }

        public override void Draw(Graphics g, Rectangle frame)
        {
            g.DrawImage(img, new Rectangle(bounds.X-frame.X, bounds.Y - frame.Y, bounds.Width, bounds.Height));
        }
        public override Rectangle GetBounds()
        {
            return bounds;
        }

    }

    class HighlightLine : HighlightCommand
    {
        public Point pos1;
        public Point pos2;
        public Color color;
        public int width;
        public Rectangle bounds;

        public HighlightLine(Point ipos1, Point ipos2, int iwidth):base()
        {
            pos1 = ipos1;
            pos2 = ipos2;
            width = iwidth;
            bounds = new Rectangle(Math.Min(pos1.X,pos2.X), Math.Min(pos1.Y, pos2.Y), Math.Abs(pos1.X - pos2.X), Math.Abs(pos1.Y - pos2.Y));
            // Widened by the pen width so that thick lines stay inside the window. Example:
            // (10,10) to (50,30) with width 2 gives (10,10,40,20), then (8,8,44,24).
            bounds.Inflate(width, width);
        }

        public override void Draw(Graphics g, Rectangle frame)
        {
            var cl = new Pen(color, width);

            g.DrawLine(cl, pos1.X-frame.X, pos1.Y-frame.Y, pos2.X-frame.X, pos2.Y-frame.Y);
            cl.Dispose();
        }

        public override Rectangle GetBounds()
        {
            return bounds;
        }
    }

    class HighlightRect : HighlightCommand
    {
        public Rectangle rect;
        public Color color;
        public int lineWidth;

        public HighlightRect(Rectangle irect, int ilineWidth):base()
        {
            rect = irect;
            lineWidth = ilineWidth;
        }

        /// <summary>
        /// Fills four bands of lineWidth along the inner edges (top, left, right, bottom), so the
        /// border grows inward and rect stays the exact outer edge.
        /// </summary>
        public override void Draw(Graphics g, Rectangle frame)
        {
            var cl = new SolidBrush(color);
            g.FillRectangle(cl, rect.X-frame.X, rect.Y-frame.Y, rect.Width, lineWidth);
            g.FillRectangle(cl, rect.X - frame.X, rect.Y - frame.Y, lineWidth, rect.Height);
            g.FillRectangle(cl, rect.X - frame.X+rect.Width- lineWidth, rect.Y - frame.Y, lineWidth, rect.Height);
            g.FillRectangle(cl, rect.X - frame.X, rect.Y - frame.Y+ rect.Height - lineWidth, rect.Width, lineWidth);
            cl.Dispose();
        }
        public override Rectangle GetBounds()
        {
            return rect;
        }
    }

    public class HighlightText : HighlightCommand
    {
        public Point pos;
        public string text;
        public Color color;
        public int size;
        public bool shadow = true;
        public bool centered = false;
        public Font font;
        private Rectangle bounds;
        private Size renderSize;

        public HighlightText(string itext, int isize, Point ipos, FontFamily fontfam = null, bool icentered = false) :base()
        {
            text = itext;
            size = isize;
            pos = ipos;
            centered = icentered;
            if (fontfam == null) fontfam = FontFamily.GenericSansSerif;

            // Pixel height is size / 0.75, rounded: size 12 gives 16 px and size 10 gives 13 px.
            font = new Font(fontfam, (float)Math.Round(size / 0.75), GraphicsUnit.Pixel);
            renderSize = TextRenderer.MeasureText(text, font);

            bounds = new Rectangle(pos, renderSize);
            // A 10 px margin around the measured text leaves room for the 1 px shadow.
            bounds.Inflate(10, 10);
            // Centering shifts both the draw position and the bounds up and left by half the
            // measured size, so ipos marks the middle of the text.
            if (centered)
            {
                bounds.Offset(-renderSize.Width / 2, -renderSize.Height / 2);
                pos.Offset(-renderSize.Width / 2, -renderSize.Height / 2);
            }
        }

        public override void Draw(Graphics g, Rectangle frame)
        {
            var drawpos = new Point(pos.X - frame.X, pos.Y - frame.Y);
            // The shadow is painted first, one pixel down and to the right, so the colored text
            // lands on top of it.
            if (shadow) using (var b = new SolidBrush(AreaHighlightController.NotBlack(Color.Black))) g.DrawString(text, font, b, Point.Add(drawpos, new Size(1, 1)));
            using (var b = new SolidBrush(color)) g.DrawString(text, font, b, drawpos);
        }
        public override Rectangle GetBounds()
        {
            return bounds;
        }
    }

    /// <summary>
    /// Each draw method sets expiry to now plus itime milliseconds, passes the command and its
    /// frozen flag to AddCommand, then calls UpdateState.
    /// </summary>
    public class OldHighlightApi
    {
        public AreaHighlightController controller;

        public OldHighlightApi(AreaHighlightController controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// Groups are matched by plain string equality, so only commands whose group equals groupid
        /// exactly are passed to RemoveCommand.
        /// </summary>
        public void clearGroup(string groupid)
        {
            // The scan runs over a copy taken under the read lock, as the form's timer and paint
            // change the list under the write lock.
            System.Collections.Generic.List<HighlightCommand> commands;
            controller.rwlock.EnterReadLock();
            try { commands = controller.commands.ToList(); }
            finally { controller.rwlock.ExitReadLock(); }
            for (var i = commands.Count - 1; i >= 0; i--)
            {
                var command = commands[i];
                if (command.group == groupid)
                {
                    controller.RemoveCommand(command);
                }
            }
            controller.UpdateState();
        }

        public void DrawRectangle(Rectangle irect, Color icolor, int width = 2, int itime = 3000, string groupname = "", bool frozen = false, int zindex = 0)
        {
            var command = new HighlightRect(irect, width) { color = AreaHighlightController.NotBlack(icolor), time = Lib.Time() + itime, group = groupname, zIndex = zindex };
            controller.AddCommand(frozen, command);
            controller.UpdateState();
        }

        public void DrawText(Point ipos, string itext, Color icolor, int isize = 12, int itime = 3000, string groupname = "", bool centered = false, FontFamily fontfamily = null, bool shadow = true, bool frozen = false, int zindex = 0)
        {
            var command = new HighlightText(itext, isize, ipos, fontfamily, centered) { color = AreaHighlightController.NotBlack(icolor), time = Lib.Time() + itime, shadow = shadow, group = groupname, zIndex = zindex };
            controller.AddCommand(frozen, command);
            controller.UpdateState();
        }

        public void DrawLine(Point ipos1, Point ipos2, Color icolor, int iwidth = 2, int itime = 3000, string groupname = "", bool frozen = false, int zindex = 0)
        {
            var command = new HighlightLine(ipos1, ipos2, iwidth) { color = AreaHighlightController.NotBlack(icolor), time = Lib.Time() + itime, group = groupname, zIndex = zindex };
            controller.AddCommand(frozen, command);
            controller.UpdateState();
        }

        public void DrawImage(Rectangle rect, Image img, int itime = 3000, string groupname = "", bool frozen = false, int zindex = 0)
        {
            var command = new HighlightImage(rect, img) { time = Lib.Time() + itime, group = groupname, zIndex = zindex };
            controller.AddCommand(frozen, command);
            controller.UpdateState();
        }

        /// <summary>
        /// Adds a rectangle and a size-10 label anchored at its top-left corner. Both share itime,
        /// group and zIndex, so they expire and clear together.
        /// </summary>
        public void DrawNamedRect(Rectangle irect, string itext, Color icolor, int itime = 3000, int width = 2, string groupname = "", bool frozen = false, int zindex = 0)
        {
            var rectCommand = new HighlightRect(irect, width) { color = AreaHighlightController.NotBlack(icolor), time = Lib.Time() + itime, group = groupname, zIndex = zindex };
            var textCommand = new HighlightText(itext, 10, irect.Location, null, false) { color = AreaHighlightController.NotBlack(icolor), time = Lib.Time() + itime, group = groupname, zIndex = zindex };
            controller.AddCommand(frozen, rectCommand);
            controller.AddCommand(frozen, textCommand);
            controller.UpdateState();
        }
    }

}
