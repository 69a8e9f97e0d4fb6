/*
 * Pins a window of this program (an app window, an overlay, the toolbar) to a parent window,
 * mostly a game client. A pin keeps the child's place as a DockedRegion relative to the parent's
 * client area. The window event hook reports through WindowMoved when a window moves, stops moving,
 * or something else happens to it (focus, close). While the parent moves, children that follow it
 * are put back in their region and PinMove gives the parent's client rectangle; when the move ends
 * the parent's scale is read again and scaleChanged fires if it differs. Children that keep their
 * z-order are topmost while the parent or one of this program's windows is active and otherwise
 * sit just under the active window; the others are only raised over the parent when it becomes
 * active. A parent that is gone ends its pins, raising PinClose and then PinStop. Also holds the
 * window hotkeys and the older single-client helpers, which act on the default client.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
    public class WindowTracker
    {
        public static List<WindowTracker> pinnedWindows = new List<WindowTracker>();
        public static ReaderWriterLockSlim pinnedWindowsLock = new ReaderWriterLockSlim();
        static IntPtr lastForeground = IntPtr.Zero;
        static IntPtr lastNotRs = IntPtr.Zero;

        public IntPtr hwnd;
        public IntPtr parentHwnd;
        public bool follow;
        public bool keepZOrder;
        public bool closeWithParent;
        public DockedRegion dock = new DockedRegion();
        public SizeF currentScale;

        /// <summary>
        /// Raised after each move of the parent with its client rectangle on screen.
        /// </summary>
        public event Action<Rectangle> PinMove;
        /// <summary>
        /// Raised once when the pin ends, by UnpinWindow, a new pin of the same window or the
        /// parent closing.
        /// </summary>
        public event Action PinStop;
        public event Action PinClose;
        public event Action scaleChanged;

        /// <summary>
        /// Returns null when parent is not a window. A window has one pin at a time: an older pin
        /// of child is ended first.
        /// </summary>
        public static WindowTracker PinWindow(IntPtr child, IntPtr parent, bool follow, bool keepZOrder, bool closeWithParent)
        {
            if (!WinApiPlug.IsWindow(parent)) return null;
            var pin = new WindowTracker { hwnd = child, parentHwnd = parent, follow = follow, keepZOrder = keepZOrder, closeWithParent = closeWithParent, currentScale = ParentScale(parent) };
            WindowTracker old;
            pinnedWindowsLock.EnterWriteLock();
            try
            {
                old = pinnedWindows.Find(q => q.hwnd == child);
                pinnedWindows.Add(pin);
            }
            finally
            {
                pinnedWindowsLock.ExitWriteLock();
            }
            UnpinWindow(old);
            pin.FixZOrder(WinApiPlug.GetForegroundWindow());
            return pin;
        }

        public static void UnpinWindow(WindowTracker pin)
        {
            if (pin == null) return;
            bool removed;
            pinnedWindowsLock.EnterWriteLock();
            try
            {
                removed = pinnedWindows.Remove(pin);
            }
            finally
            {
                pinnedWindowsLock.ExitWriteLock();
            }
            if (removed) pin.PinStop?.Invoke();
        }

        /// <summary>
        /// Told by the window event hook about hwnd: moving while a move is under way, ended when
        /// it has stopped moving or resizing, neither for other events. Every call also checks
        /// whether the active window changed and fixes the children's z-order if so.
        /// </summary>
        public static void WindowMoved(IntPtr hwnd, bool moving, bool ended)
        {
            WindowTracker[] pins;
            pinnedWindowsLock.EnterReadLock();
            try
            {
                pins = pinnedWindows.ToArray();
            }
            finally
            {
                pinnedWindowsLock.ExitReadLock();
            }

            var fg = WinApiPlug.GetForegroundWindow();
            if (fg != lastForeground)
            {
                lastForeground = fg;
                if (!RsInstance.IsLinkedHwnd(fg)) lastNotRs = fg;
                foreach (var pin in pins) pin.FixZOrder(fg);
            }

            bool gone = !WinApiPlug.IsWindow(hwnd);
            foreach (var pin in pins.Where(q => q.parentHwnd == hwnd))
            {
                if (gone)
                {
                    pin.PinClose?.Invoke();
                    UnpinWindow(pin);
                    var form = Control.FromHandle(pin.hwnd) as Form;
                    if (pin.closeWithParent && form != null) form.BeginInvoke(new Action(form.Close));
                }
                else if (ended) pin.OnMoveEnd();
                else if (moving) pin.OnMove();
            }
        }

        /// <summary>
        /// Puts a following child in its region and raises PinMove.
        /// </summary>
        public void OnMove()
        {
            if (follow)
            {
                var r = dock.GetBounds(parentHwnd, currentScale);
                WinApiPlug.SetWindowPos(hwnd, IntPtr.Zero, r.X, r.Y, r.Width, r.Height, WinApiPlug.SWP.NOZORDER | WinApiPlug.SWP.NOACTIVATE);
            }
            PinMove?.Invoke(WinApiPlug.GetClientRect(parentHwnd, true));
        }

        /// <summary>
        /// Reads the parent's scale again, raising scaleChanged when it changed, then moves.
        /// </summary>
        public void OnMoveEnd()
        {
            var scale = ParentScale(parentHwnd);
            if (scale != currentScale)
            {
                currentScale = scale;
                scaleChanged?.Invoke();
            }
            OnMove();
        }

        /// <summary>
        /// Stores the child's current place in dock.
        /// </summary>
        public void SaveCurrentPosition()
        {
            dock.SetValue(parentHwnd, WinApiPlug.GetWindowRect(hwnd), currentScale);
        }

        void FixZOrder(IntPtr fg)
        {
            uint flags = WinApiPlug.SWP.NOMOVE | WinApiPlug.SWP.NOSIZE | WinApiPlug.SWP.NOACTIVATE;
            if (!keepZOrder)
            {
                if (fg == parentHwnd) WinApiPlug.SetWindowPos(hwnd, WinApiPlug.HWND.TOP, 0, 0, 0, 0, flags);
                return;
            }
            uint pid;
            WinApiPlug.GetWindowThreadProcessId(fg, out pid);
            bool ours = fg == parentHwnd || pid == Process.GetCurrentProcess().Id;
            // Placing a window after a window that is not topmost also ends its topmost state.
            WinApiPlug.SetWindowPos(hwnd, ours ? WinApiPlug.HWND.TOPMOST : fg, 0, 0, 0, 0, flags);
        }

        static SizeF ParentScale(IntPtr parent)
        {
            RsInstance rs;
            return RsInstance.instances.TryGetValue(parent, out rs) ? rs.windowScale : GetWindowScale(parent);
        }

        /// <summary>
        /// Activates the game client last clicked, or, when a client is active, the window that
        /// was active before it.
        /// </summary>
        public static void ToggleActiveRS()
        {
            var fg = WinApiPlug.GetForegroundWindow();
            var rs = RsInstance.instances.Values.OrderByDescending(q => q.lastActive).FirstOrDefault();
            if (RsInstance.IsLinkedHwnd(fg))
            {
                if (WinApiPlug.IsWindow(lastNotRs)) WinApiPlug.SetForegroundWindow(lastNotRs);
            }
            else if (rs != null)
            {
                lastNotRs = fg;
                WinApiPlug.SetForegroundWindow(rs.hwnd);
            }
        }

        public static void ToggleActiveTopmost()
        {
            var fg = WinApiPlug.GetForegroundWindow();
            bool topmost = (WinApiPlug.GetWindowLong(fg, WinApiPlug.GWL.EXSTYLE) & 0x8) != 0; //WS_EX_TOPMOST
            WinApiPlug.SetWindowPos(fg, topmost ? WinApiPlug.HWND.NOTOPMOST : WinApiPlug.HWND.TOPMOST, 0, 0, 0, 0, WinApiPlug.SWP.NOMOVE | WinApiPlug.SWP.NOSIZE);
        }

        #region single client
        public static IntPtr rsWindow => RsInstance.Default?.hwnd ?? IntPtr.Zero;
        public static SizeF rsScale => RsInstance.Default?.windowScale ?? new SizeF(1, 1);
        public static SizeF GetWindowScale(IntPtr hwnd) => DpiStuff.GetWindowScale(hwnd);
        public static void SetRsScale() => RsInstance.SetScaleAll(true);
        #endregion
    }
}
