/*
 * Draws the controller's highlight commands in a transparent, borderless WPF window that ignores
 * hit testing, is kept out of task switching and is pinned to the game window. PaintElements
 * prunes expired commands and fits the window to the commands' padded union. It then redraws them
 * in z order into a retained DrawingGroup and re-arms the timer; OnRender only replays that group.
 * A DispatcherTimer repaints when the controller is dirty and otherwise polls every 20 ms. It
 * closes the window once nothing is left and ten seconds have passed since the last draw.
 * SetBounds both positions the window and reapplies pinning and window styles.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Drawing;
using System.Threading;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;
using DColor = System.Drawing.Color;
using WColor = System.Windows.Media.Color;

namespace Velrorel.Alt1.overlay
{
    public class AreaHighlightWpf : Window
    {
        /// <summary>
        /// Lib.Time() of the last paint with commands; it stays 0 until then, which also keeps
        /// position snapping off.
        /// </summary>
        private long lastDraw = 0;

        /// <summary>
        /// Window area in screen coordinates; commands draw relative to its top-left corner.
        /// </summary>
        private Rect bounds;
        private AreaHighlightControllerWpf controller;

        public System.Windows.Threading.DispatcherTimer drawTimer;

        private WindowTracker pinlink = null;

        private bool closing = false;

        /// <summary>
        /// Retained drawing that PaintElements rewrites; the window shows its latest contents
        /// without a separate invalidate.
        /// </summary>
        private DrawingGroup backingStore = new DrawingGroup();

        public AreaHighlightWpf(AreaHighlightControllerWpf controller)
        {
            Output.Log("starting overlay on:" + Thread.CurrentThread.ManagedThreadId + " " + Thread.CurrentThread.Name);
            this.controller = controller;
            WindowStartupLocation = WindowStartupLocation.Manual;
            // Starts as the full display, which SetBounds applies before Show.
            bounds = ConvertRect( ScreenReader.GetDisplayBounds());
            ClearValue(WidthProperty);
            ClearValue(HeightProperty);
            Title = "Alt1 overlay";
            ShowInTaskbar = false;
            ShowActivated = false;
            // Per-pixel transparency with a transparent background lets only drawn shapes show; it
            // needs WindowStyle.None, which is set below before the window is shown.
            AllowsTransparency = true;
            IsHitTestVisible = false;
            Background = System.Windows.Media.Brushes.Transparent;
            WindowStyle = WindowStyle.None;

            this.LocationChanged += AreaHighlightWpf_LocationChanged;
            this.Closing += AreaHighlightWpf_Closing;

            drawTimer = new System.Windows.Threading.DispatcherTimer();
            drawTimer.Tick += t_Tick;
            setTimer(CleanCommands(Lib.Time())); //timeout exit in case we never draw anything


            SetBounds(bounds);
            this.Show();
        }

        /// <summary>
        /// WPF Rect rejects negative sizes, so a negative width or height becomes 0 while the
        /// position is kept.
        /// </summary>
        public static Rect ConvertRect(Rectangle intrect)
        {
            return new Rect(intrect.X, intrect.Y, Math.Max(0, intrect.Width), Math.Max(0, intrect.Height));
        }

        private void AreaHighlightWpf_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Marked first so a later SetBounds cannot pin the closing window again.
            closing = true;

            if (pinlink != null)
            {
                WindowTracker.UnpinWindow(pinlink);
                pinlink = null;
            }

            if (drawTimer != null)
            {
                drawTimer.Tick -= t_Tick;
                drawTimer.Stop();
            }
        }

        /// <summary>
        /// Uses the same schedule as the WinForms overlay: nextdraw plus 20 ms, or ten seconds
        /// after lastDraw when nextdraw is infinite, with a floor of 1 ms. Example:
        /// setTimer(Lib.Time()) waits about 20 ms.
        /// </summary>
        private void setTimer(double nextdraw)
        {
            var time = Lib.Time();
            var nextdrawanim = double.IsInfinity(nextdraw) ? (lastDraw + 10 * 1000) : nextdraw;
            drawTimer.Interval = TimeSpan.FromMilliseconds(Math.Max(1, nextdrawanim - time + 20));
            drawTimer.Start();
        }

        /// <summary>
        /// EnsureHandle creates the native window if needed, so this works before Show. Pinning
        /// happens once per window, while the extended styles are reapplied on every call.
        /// </summary>
        private void SetTopmost()
        {
            var helper = new WindowInteropHelper(this);
            var handle = helper.EnsureHandle();

            if (pinlink == null && !closing)
                pinlink = WindowTracker.PinWindow(handle, controller.instance.hwnd, false, true, false);

            int wl = WinApiPlug.GetWindowLong(handle, WinApiPlug.GWL.EXSTYLE); //ex style
            wl = wl | 0x00000080; //hide this window from taskswitch
            wl = wl | 0x00000020; //make clickthrough
            WinApiPlug.SetWindowLong(handle, WinApiPlug.GWL.EXSTYLE, wl);
        }


        /// <summary>
        /// Repaints directly on the dispatcher thread when dirty. Otherwise it closes after ten
        /// quiet seconds with no live commands, or polls again in 20 ms.
        /// </summary>
        private void t_Tick(object sender, EventArgs e)
        {
            var ct = Lib.Time();
            var earliest = CleanCommands(ct);

            if (controller.invalidated)
            {
                PaintElements();
            }
            else
            {
                if (double.IsInfinity(earliest) && (lastDraw + 10 * 1000) <= ct)
                {
                    this.Close(); //nothing happened. or only deletion requests for groups not referenced anymore
                    if (drawTimer != null) drawTimer.Stop();
                }
                else
                {
                    setTimer(Lib.Time());
                }
            }
        }

        

        private void AreaHighlightWpf_LocationChanged(object sender, EventArgs e)
        {
            // After the first draw, any move off bounds is undone through SetBounds, so drawing
            // offsets stay aligned with the screen.
            if (lastDraw != 0)
            {
                if (Left != bounds.Left || Top != bounds.Top)
                {
                    Output.Log("overlay forced back to position");
                    SetBounds(bounds);
                }
            }
        }

        //clean commands. return earliest expiration time
        private double CleanCommands(long currentTime)
        {
            // Walks backwards so RemoveAt does not skip entries. Each command dies at its time, or
            // ten seconds after it while frozen. Expired and null entries are removed, and the
            // smallest remaining deathtime is returned, or infinity when none remain. Example: a
            // normal command with time 8000 is removed at 8001 and invalidated is set.
            var earliest = Double.PositiveInfinity;

            controller.rwlock.EnterWriteLock();
            try
            {
                for (int i = controller.commands.Count - 1; i >= 0; i--)
                {
                    var cmd = controller.commands[i];
                    if (cmd == null) { controller.commands.RemoveAt(i); continue; }
                    var deathtime = cmd.time + (cmd.IsFrozen() ? 10 * 1000 : 0); //longer delay to finish group animations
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



        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // Only replays backingStore; all actual drawing happens in PaintElements.
            drawingContext.DrawDrawing(backingStore);
            
        }

        public void PaintElements()
        {
            // Open clears the group's previous drawing, and the new content is committed only by
            // dc.Close at the end.
            var dc = backingStore.Open();

            // Cleared before drawing, so a change made meanwhile asks for another paint.
            controller.invalidated = false;
            var first = lastDraw == 0;
            var start = Lib.Time();

            //clean up commands older than their time limit
            var nextcommandexpiration = CleanCommands(start);

            controller.rwlock.EnterReadLock();
            try
            {
                Rect newBounds = Rect.Empty;
                foreach (var c in controller.commands)
                {
                    // Union of the command bounds as WPF Rects; it remains Rect.Empty when the
                    // list is empty.
                    if (newBounds == Rect.Empty) newBounds = ConvertRect(c.GetBounds()); else newBounds = Rect.Union(newBounds, ConvertRect(c.GetBounds()));
                }
                // An empty Rect cannot be inflated, so an empty union passes through unchanged.
                var newBoundsInflated = newBounds.IsEmpty ? newBounds : Rect.Inflate(newBounds, 100, 100);
                // Contains is false for an empty Rect, so an empty list always takes this branch:
                // bounds becomes Rect.Empty and SetBounds leaves the size alone. Otherwise the
                // window resizes when a command lies outside it, or when its area exceeds the
                // padded union by more than 250,000 pixels. Example: a 1000×800 window (800,000)
                // around a 300×300 union padded to 500×500 (250,000) gives 550,000, which is more
                // than 250,000, so the window shrinks.
                if (!bounds.Contains(newBounds) || bounds.Width * bounds.Height - (500 * 500) > newBoundsInflated.Width * newBoundsInflated.Height)
                {
                    if (newBounds != Rect.Empty)
                    {
                        newBounds.Inflate(100, 100);
                        newBounds.Intersect(ConvertRect(ScreenReader.GetDisplayBounds()));
                    }
                    bounds = newBounds;
                    SetBounds(bounds); //resize window
                }

                // Ascending zIndex puts higher values on top; frozenCreated commands stay hidden.
                foreach (var c in controller.commands.OrderBy(q => q.zIndex))
                {
#if WPF
                    if (c.frozenState != CommandState.frozenCreated) c.DrawWpf(dc, bounds);
#endif
                }

                // Only a paint with commands resets the idle-close countdown.
                if (controller.commands.Count != 0)
                    lastDraw = start;
            }
            finally
            {
                controller.rwlock.ExitReadLock();
            }

            if (Config.current.debugDraw)
            {
                var p = new System.Windows.Media.Pen(System.Windows.Media.Brushes.DarkGreen, 1);
                p.DashStyle = DashStyles.DashDot;
                dc.DrawRectangle(null, p, new Rect(0, 0, (int)Math.Round(Width - 1), (int)Math.Round(Height - 1)));
            }

            setTimer(nextcommandexpiration);

            // The first paint always applies bounds, even when the resize branch was not taken.
            if (first)
                SetBounds(bounds);

            dc.Close();
        }

        /// <summary>
        /// Every call re-runs SetTopmost; an empty rect keeps the current position and size.
        /// </summary>
        private void SetBounds(Rect bounds)
        {
            SetTopmost();
            if (bounds != Rect.Empty)
            {
                Left = bounds.Left;
                Top = bounds.Top;
                Width = bounds.Width;
                Height = bounds.Height;
            }

            
        }
    }
}
