/*
 * Draws the controller's highlight commands in a borderless, click-through WinForms window that
 * uses black as its transparent colour and stays pinned to the game window. A single timer drives
 * everything. Each tick prunes expired commands and repaints when the controller is dirty;
 * otherwise it polls every 20 ms. Once no commands remain and ten seconds have passed since the
 * last real draw, the tick closes the window. Each paint shrinks or grows the window to fit the
 * commands, draws them in z order relative to the window's origin, and re-arms the timer for the
 * next expiry. The window starts off-screen and only moves into place on its first paint.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Linq;

namespace Velrorel.Alt1.overlay
{
    public class AreaHighlight : Form
    {
        /// <summary>
        /// Lib.Time() of the last paint that had commands; 0 means nothing has been drawn yet,
        /// which keeps the window parked off-screen and leaves position snapping off.
        /// </summary>
        private long lastDraw = 0;

        /// <summary>
        /// Screen area the window covers; commands are drawn relative to its top-left corner.
        /// </summary>
        private Rectangle bounds;
        private AreaHighlightController controller;

        public System.Windows.Forms.Timer drawTimer;

        private WindowTracker pinlink = null;

        private bool closing = false;

        public AreaHighlight(AreaHighlightController controller)
        {
            Output.Log("starting overlay on:" + Thread.CurrentThread.ManagedThreadId + " " + Thread.CurrentThread.Name);
            this.controller = controller;
            StartPosition = FormStartPosition.Manual;
            bounds = ScreenReader.GetDisplayBounds();
            Size = bounds.Size;
            // Parked off-screen until OnPaint applies bounds on the first draw.
            Location = new Point(-10000, -10000);
            Text = "Alt1 overlay";
            ShowInTaskbar = false;
            this.FormBorderStyle = FormBorderStyle.None;
            // Black is the transparency key, so the unpainted background shows the game through;
            // NotBlack keeps drawn black from doing the same.
            this.TransparencyKey = this.BackColor = Color.Black;

            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);

            this.LocationChanged += AreaHighlight_LocationChanged;

            this.KeyPress += AreaHighlight_KeyPress;
            this.FormClosed += AreaHighlight_FormClosed;

            drawTimer = new System.Windows.Forms.Timer();
            drawTimer.Tick += t_Tick;
            setTimer(CleanCommands(Lib.Time())); //timeout exit in case we never draw anything

            this.Show();
            // X sends no expose for a window off the screen, so the first paint is asked for.
            Invalidate();

            // Pinning needs a window handle, so it waits for HandleCreated when Show has not
            // created one yet.
            if (IsHandleCreated)
                SetTopmost();
            else
                HandleCreated += (s, e) => SetTopmost();
        }

        /// <summary>
        /// Arms the timer for nextdraw plus a 20 ms margin, in Lib.Time() milliseconds. An infinite
        /// nextdraw, meaning no live commands, aims at ten seconds after the last draw, which is
        /// the idle close time. Example: setTimer(Lib.Time()) gives about 20 ms. With lastDraw
        /// still 0 the target is 10000, so for any current time past that the interval is clamped
        /// to 1 ms.
        /// </summary>
        private void setTimer(double nextdraw)
        {
            var time = Lib.Time();
            var nextdrawanim = double.IsInfinity(nextdraw) ? (lastDraw + 10 * 1000) : nextdraw;
            drawTimer.Interval = (int)Math.Max(1, nextdrawanim - time + 20);
            drawTimer.Start();
        }

        private void SetTopmost()
        {
            // closing stops the window from being pinned again once it has been closed.
            if (pinlink == null && !closing)
                pinlink = WindowTracker.PinWindow(this.Handle, controller.instance.hwnd, false, true, false);

            int wl = WinApiPlug.GetWindowLong(this.Handle, WinApiPlug.GWL.EXSTYLE); //ex style
            wl = wl | 0x00000080; //hide this window from taskswitch

            WinApiPlug.SetWindowLong(this.Handle, WinApiPlug.GWL.EXSTYLE, wl);
        }


        private void t_Tick(object sender, EventArgs e)
        {
            var ct = Lib.Time();
            var earliest = CleanCommands(ct);

            // Invalidate only queues a paint; OnPaint then re-arms the timer from the next command
            // expiry.
            if (controller.invalidated)
            {
                Invalidate();
            }
            else
            {
                // Closing needs both no live commands and ten quiet seconds since the last draw;
                // otherwise the tick falls back to a 20 ms poll for new invalidations.
                if (double.IsInfinity(earliest) && (lastDraw + 10 * 1000) <= ct)
                {
                    this.Close(); //nothing happened. or only deletion requests for groups not referenced anymore
                    if (drawTimer != null) drawTimer.Enabled = false;
                }
                else
                {
                    setTimer(Lib.Time());
                }
            }
        }

        //clean up timer
        private void AreaHighlight_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Set before unpinning so a late SetTopmost cannot pin the closed window again.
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

        private void AreaHighlight_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Escape)
                Close();
        }

        private void AreaHighlight_LocationChanged(object sender, EventArgs e)
        {
            // Once something has been drawn, any move away from bounds is undone, so drawing
            // offsets keep matching the screen.
            if (lastDraw != 0 && (Location != bounds.Location))
            {
                Output.Log("overlay forced back to position");
                Location = bounds.Location;
            }
        }

        //clean commands. return earliest expiration time
        private double CleanCommands(long currentTime)
        {
            // Walks the list backwards so RemoveAt does not shift entries still to be visited. A
            // command dies at its time, or ten seconds later while it is in any frozen state.
            // Example: a frozen command with time 5000 has deathtime 15000; at 15001 it is removed
            // and invalidated is set. Null entries are dropped as well. The return is the smallest
            // surviving deathtime, or infinity for an empty list.
            var earliest = double.PositiveInfinity;

            controller.rwlock.EnterWriteLock();
            try
            {
                for (int i = controller.commands.Count - 1; i >= 0; i--)
                {
                    var cmd = controller.commands[i];
                    if (cmd == null) { controller.commands.RemoveAt(i); continue;  }
                    var deathtime = cmd.time + (cmd.IsFrozen() ? 10*1000 : 0); //longer delay to finish group animations
                    if (currentTime > deathtime)
                    {
                        controller.commands.RemoveAt(i);
                        controller.invalidated = true;
                    }
                    else
                    {
                        earliest = Math.Min(earliest, deathtime);
                    }
                }
            }
            finally
            {
                controller.rwlock.ExitWriteLock();
            }

            return earliest;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Cleared before drawing, so changes made during the paint request another one.
            controller.invalidated = false;
            var first = lastDraw == 0;
            var start = Lib.Time();            
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;

            //clean up commands older than their time limit
            var nextcommandexpiration = CleanCommands(start);

            controller.rwlock.EnterReadLock();
            try
            {
                Rectangle newBounds = Rectangle.Empty;
                foreach (var c in controller.commands)
                {
                    // Union of all command bounds; it stays Rectangle.Empty when the list is
                    // empty.
                    if (newBounds == Rectangle.Empty) newBounds = c.GetBounds(); else newBounds = Rectangle.Union(newBounds, c.GetBounds());
                }
                Rectangle newBoundsInflated = Rectangle.Inflate(newBounds, 100, 100);
                // Resizes when a command falls outside the window, or when the window is more than
                // 500×500 pixels larger than the commands' box padded by 100. Example: a 1920×1080
                // window (2,073,600) around commands in 200×100 gives a padded 400×300 (120,000).
                // Since 2,073,600 − 250,000 exceeds that, the window shrinks to the padded box
                // clipped to the display.
                if (!bounds.Contains(newBounds) || bounds.Width * bounds.Height - (500 * 500) > newBoundsInflated.Width * newBoundsInflated.Height)
                {
                    if (newBounds != Rectangle.Empty)
                    {
                        newBounds.Inflate(100, 100);
                        newBounds.Intersect(ScreenReader.GetDisplayBounds());
                    }
                    bounds = newBounds;
                    Bounds = bounds; //resize window
                }

                // Lower zIndex draws first, so higher values end up on top; frozenCreated commands
                // stay hidden until their group continues.
                foreach (var c in controller.commands.OrderBy(q => q.zIndex))
                {
                    if (c.frozenState != CommandState.frozenCreated) c.Draw(e.Graphics, bounds);
                }

                // Only a draw with commands counts toward the idle-close delay.
                if (controller.commands.Count != 0)
                    lastDraw = start;
            }
            finally
            {
                controller.rwlock.ExitReadLock();
            }

            if (Config.current.debugDraw)
            {
                var p = new Pen(Color.DarkGreen);
                p.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                e.Graphics.DrawRectangle(p, new Rectangle(0, 0, Size.Width - 1, Size.Height - 1));
                p.Dispose();
            }

            setTimer(nextcommandexpiration);

            // On the first paint the window leaves its off-screen parking spot even if bounds did
            // not change.
            if (first)
                Bounds = bounds;
        }


        #region formbody

        /// <summary>
        /// Adds the layered and mouse-transparent styles once the window has been shown and has a
        /// handle, so clicks reach the game underneath.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            //make layered and click through
            int wl = WinApiPlug.GetWindowLong(this.Handle, WinApiPlug.GWL.EXSTYLE); //ex style
            wl = wl | 0x00080000; //layered
            wl = wl | 0x00000020; //transparent to mouse clicks
            WinApiPlug.SetWindowLong(this.Handle, WinApiPlug.GWL.EXSTYLE, wl);
        }

        /// <summary>
        /// Showing the overlay leaves keyboard focus with the game.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        #endregion

    }
}
