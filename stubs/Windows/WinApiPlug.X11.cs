/*
 * Stands in for the Win32 functions (user32, shcore, dwmapi, gdi32, kernel32, advapi32) that
 * WinApiPlug imports in the Windows build, on X11 (libX11) and Mono's WinForms. A handle of one of
 * this program's own controls is served through Control.FromHandle; any other handle is an X
 * top-level window (title, class, geometry, map state, _NET_WM_PID, _NET_ACTIVE_WINDOW). Own forms
 * found among X's top-level windows are reported by their WinForms handle. Hotkeys are grabbed on
 * the root window and reach the registering window as WM_HOTKEY; window events come from watching
 * the root window and reach the hook callback on the thread that set the hook. Processes and their
 * tokens are read from /proc, where uid 0 counts as elevated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;

namespace Velrorel.Alt1
{
    public static partial class WinApiPlug
    {
        internal const string X11 = "libX11.so.6";
        const int WS_EX_TRANSPARENT = 0x20;
        const int KeyPress = 2, CreateNotify = 16, DestroyNotify = 17, UnmapNotify = 18, MapNotify = 19, ConfigureNotify = 22, PropertyNotify = 28;
        const uint ShiftMask = 1, ControlMask = 4, Mod1Mask = 8, Mod4Mask = 0x40;
        // No lock, CapsLock (LockMask), NumLock (Mod2Mask) and both.
        static readonly uint[] lockMasks = { 0, 2, 0x10, 0x12 };

        delegate int XErrorHandler(IntPtr display, IntPtr error);

        struct XWindowAttributes
        {
            public int x, y, width, height, border_width, depth;
            public IntPtr visual, root;
            public int c_class, bit_gravity, win_gravity, backing_store;
            public IntPtr backing_planes, backing_pixel;
            public int save_under;
            public IntPtr colormap;
            public int map_installed, map_state;
            public IntPtr all_event_masks, your_event_mask, do_not_propagate_mask;
            public int override_redirect;
            public IntPtr screen;
        }

        class HotkeyGrab
        {
            public IntPtr hwnd;
            public int id, keycode;
            public uint mods, vk, mask;
        }

        class EventHook
        {
            public uint min, max;
            public WinEventDelegate proc;
            public Dispatcher dispatcher;
        }

        class Thumbnail
        {
            public Control dest;
            public IntPtr src;
            public DWM_THUMBNAIL_PROPERTIES props;
            public Bitmap image;
            public System.Windows.Forms.Timer timer;
        }

        [DllImport(X11)] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport(X11)] static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport(X11)] static extern IntPtr XSetErrorHandler(XErrorHandler handler);
        [DllImport(X11)] static extern int XQueryTree(IntPtr display, IntPtr w, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
        [DllImport(X11)] static extern int XFree(IntPtr data);
        [DllImport(X11)] static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport(X11)] static extern int XGetWindowProperty(IntPtr display, IntPtr w, IntPtr property, IntPtr offset, IntPtr length, bool delete, IntPtr type, out IntPtr actualType, out int format, out IntPtr count, out IntPtr bytesAfter, out IntPtr data);
        [DllImport(X11)] static extern int XGetWindowAttributes(IntPtr display, IntPtr w, out XWindowAttributes attributes);
        [DllImport(X11)] static extern bool XTranslateCoordinates(IntPtr display, IntPtr src, IntPtr dest, int x, int y, out int destX, out int destY, out IntPtr child);
        [DllImport(X11)] static extern int XMoveResizeWindow(IntPtr display, IntPtr w, int x, int y, int width, int height);
        [DllImport(X11)] static extern int XRaiseWindow(IntPtr display, IntPtr w);
        [DllImport(X11)] static extern int XSetInputFocus(IntPtr display, IntPtr w, int revertTo, IntPtr time);
        [DllImport(X11)] static extern int XGetInputFocus(IntPtr display, out IntPtr w, out int revertTo);
        [DllImport(X11)] static extern bool XQueryPointer(IntPtr display, IntPtr w, out IntPtr root, out IntPtr child, out int rootX, out int rootY, out int x, out int y, out uint mask);
        [DllImport(X11)] static extern int XQueryKeymap(IntPtr display, byte[] keys);
        [DllImport(X11)] static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);
        [DllImport(X11)] static extern int XGrabKey(IntPtr display, int keycode, uint modifiers, IntPtr w, bool ownerEvents, int pointerMode, int keyboardMode);
        [DllImport(X11)] static extern int XUngrabKey(IntPtr display, int keycode, uint modifiers, IntPtr w);
        [DllImport(X11)] static extern int XSelectInput(IntPtr display, IntPtr w, IntPtr mask);
        [DllImport(X11)] static extern int XPending(IntPtr display);
        [DllImport(X11)] static extern int XNextEvent(IntPtr display, IntPtr ev);
        [DllImport(X11)] static extern int XSync(IntPtr display, bool discard);
        [DllImport(X11)] static extern int XFlush(IntPtr display);
        [DllImport("libXext.so.6")] static extern void XShapeCombineRectangles(IntPtr display, IntPtr w, int kind, int x, int y, IntPtr rects, int count, int op, int ordering);

        static readonly object xlock = new object();
        static readonly IntPtr display, root;
        static readonly XErrorHandler errorHandler = OnXError;
        static bool xError;
        static Thread watcher;
        static readonly List<HotkeyGrab> hotkeys = new List<HotkeyGrab>();
        static readonly List<EventHook> eventHooks = new List<EventHook>();
        static readonly Dictionary<Tuple<IntPtr, GWL>, int> windowLongs = new Dictionary<Tuple<IntPtr, GWL>, int>();
        static readonly Dictionary<IntPtr, Thumbnail> thumbnails = new Dictionary<IntPtr, Thumbnail>();
        static int lastThumbnail = 0;

        static WinApiPlug()
        {
            // WinForms opens its own X connection and sets its error handler first; errors on our
            // connection are noted in xError.
            _ = SystemInformation.MouseButtonsSwapped;
            display = XOpenDisplay(IntPtr.Zero);
            root = XDefaultRootWindow(display);
            XSetErrorHandler(errorHandler);
        }

        static int OnXError(IntPtr d, IntPtr error)
        {
            // WinForms' own handler can't be called back from here under Mono, so its errors are only logged.
            if (d == display) xError = true;
            else Console.WriteLine("X error on the WinForms connection");
            return 0;
        }

        static IntPtr[] Children(IntPtr w)
        {
            IntPtr r, parent, list;
            int n;
            lock (xlock)
            {
                if (XQueryTree(display, w, out r, out parent, out list, out n) == 0) return new IntPtr[0];
                var ret = new IntPtr[n];
                for (int i = 0; i < n; i++) ret[i] = Marshal.ReadIntPtr(list, i * IntPtr.Size);
                if (list != IntPtr.Zero) XFree(list);
                return ret;
            }
        }

        /// <summary>
        /// The top-level (child of root) X window holding w, or zero.
        /// </summary>
        static IntPtr TopLevel(IntPtr w)
        {
            IntPtr r, parent, list;
            int n;
            lock (xlock)
            {
                while (w != IntPtr.Zero && w != root && XQueryTree(display, w, out r, out parent, out list, out n) != 0)
                {
                    if (list != IntPtr.Zero) XFree(list);
                    if (parent == root) return w;
                    w = parent;
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// A top-level X window that holds one of our own forms is known by the form's handle.
        /// </summary>
        static IntPtr FromX(IntPtr w)
        {
            var own = Children(w).FirstOrDefault(c => Control.FromHandle(c) != null);
            return own != IntPtr.Zero ? own : w;
        }

        static byte[] Property(IntPtr w, string name)
        {
            IntPtr type, count, after, data;
            int format;
            lock (xlock)
            {
                if (XGetWindowProperty(display, w, XInternAtom(display, name, false), IntPtr.Zero, (IntPtr)4096, false, IntPtr.Zero, out type, out format, out count, out after, out data) != 0 || data == IntPtr.Zero) return null;
                // Items of format 32 are C longs in Xlib.
                var bytes = new byte[(long)count * (format == 32 ? IntPtr.Size : format / 8)];
                Marshal.Copy(data, bytes, 0, bytes.Length);
                XFree(data);
                return bytes.Length == 0 ? null : bytes;
            }
        }

        static long PropertyLong(IntPtr w, string name)
        {
            var b = Property(w, name);
            return b == null ? 0 : IntPtr.Size == 8 ? BitConverter.ToInt64(b, 0) : BitConverter.ToInt32(b, 0);
        }

        static bool Attributes(IntPtr w, out XWindowAttributes a)
        {
            lock (xlock)
            {
                xError = false;
                return XGetWindowAttributes(display, w, out a) != 0 && !xError;
            }
        }

        /// <summary>
        /// Screen position of an X window's top left corner.
        /// </summary>
        static Point XScreenPos(IntPtr w)
        {
            int x, y;
            IntPtr child;
            lock (xlock) XTranslateCoordinates(display, w, root, 0, 0, out x, out y, out child);
            return new Point(x, y);
        }

        static int KeyCode(Keys key)
        {
            int vk = (int)(key & Keys.KeyCode), sym;
            if (vk >= 'A' && vk <= 'Z') sym = vk + 0x20;
            else if (vk >= '0' && vk <= '9' || vk == ' ') sym = vk;
            else if (vk >= (int)Keys.NumPad0 && vk <= (int)Keys.NumPad9) sym = 0xFFB0 + vk - (int)Keys.NumPad0;
            else if (vk >= (int)Keys.F1 && vk <= (int)Keys.F24) sym = 0xFFBE + vk - (int)Keys.F1;
            else if (vk == (int)Keys.ShiftKey) sym = 0xFFE1;
            else if (vk == (int)Keys.ControlKey) sym = 0xFFE3;
            else if (vk == (int)Keys.Menu) sym = 0xFFE9;
            else return 0;
            lock (xlock) return XKeysymToKeycode(display, (IntPtr)sym);
        }

        /// <summary>
        /// Values set are kept per window. An override-redirect X window (a menu or tooltip) has
        /// the style WS_POPUP, and one of our forms that is topmost WS_EX_TOPMOST.
        /// </summary>
        public static int GetWindowLong(IntPtr hWnd, GWL nIndex)
        {
            int value;
            lock (windowLongs) windowLongs.TryGetValue(Tuple.Create(hWnd, nIndex), out value);
            var c = Control.FromHandle(hWnd);
            XWindowAttributes a;
            if (nIndex == GWL.EXSTYLE && c is Form f) return f.TopMost ? value | 0x8 : value & ~0x8;
            if (nIndex == GWL.STYLE && c == null && Attributes(hWnd, out a) && a.override_redirect != 0) return value | int.MinValue;
            return value;
        }

        /// <summary>
        /// WS_EX_TRANSPARENT on one of our own windows empties the input shape of its X window, so
        /// clicks pass through to the windows below.
        /// </summary>
        public static int SetWindowLong(IntPtr hWnd, GWL nIndex, int dwNewLong)
        {
            int old = GetWindowLong(hWnd, nIndex);
            lock (windowLongs) windowLongs[Tuple.Create(hWnd, nIndex)] = dwNewLong;
            if (nIndex == GWL.EXSTYLE && (dwNewLong & ~old & WS_EX_TRANSPARENT) != 0 && Control.FromHandle(hWnd) != null)
            {
                lock (xlock)
                {
                    XShapeCombineRectangles(display, TopLevel(hWnd), 2, 0, 0, IntPtr.Zero, 0, 0, 0);
                    XFlush(display);
                }
            }
            return old;
        }

        public static bool GetClientRect(IntPtr hWnd, out RECT lpRect)
        {
            var c = Control.FromHandle(hWnd);
            XWindowAttributes a;
            if (c != null) lpRect = new RECT(0, 0, c.ClientSize.Width, c.ClientSize.Height);
            else if (Attributes(hWnd, out a)) lpRect = new RECT(0, 0, a.width, a.height);
            else
            {
                lpRect = new RECT();
                return false;
            }
            return true;
        }

        public static bool ClientToScreen(IntPtr hWnd, ref Point lpPoint)
        {
            var c = Control.FromHandle(hWnd);
            if (c != null) lpPoint = c.PointToScreen(lpPoint);
            else lpPoint.Offset(XScreenPos(hWnd));
            return true;
        }

        public static bool GetWindowRect(IntPtr hWnd, out RECT lpRect)
        {
            var c = Control.FromHandle(hWnd);
            XWindowAttributes a;
            if (c != null) lpRect = new RECT(c.Parent == null ? c.Bounds : c.Parent.RectangleToScreen(c.Bounds));
            else if (Attributes(hWnd, out a)) lpRect = new RECT(new Rectangle(XScreenPos(hWnd), new Size(a.width, a.height)));
            else
            {
                lpRect = new RECT();
                return false;
            }
            return true;
        }

        /// <summary>
        /// The title from _NET_WM_NAME, or WM_NAME.
        /// </summary>
        public static int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount)
        {
            var c = Control.FromHandle(hWnd);
            var text = c != null ? c.Text : Encoding.UTF8.GetString(Property(hWnd, "_NET_WM_NAME") ?? Property(hWnd, "WM_NAME") ?? new byte[0]);
            lpString.Clear().Append(text.Length < nMaxCount ? text : text.Substring(0, nMaxCount - 1));
            return lpString.Length;
        }

        /// <summary>
        /// The class part of WM_CLASS; the control's type name for our own windows.
        /// </summary>
        public static int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount)
        {
            var c = Control.FromHandle(hWnd);
            var names = Encoding.UTF8.GetString(Property(hWnd, "WM_CLASS") ?? new byte[0]).Split('\0');
            var text = c != null ? c.GetType().Name : names.Length > 1 ? names[1] : "";
            lpClassName.Clear().Append(text.Length < nMaxCount ? text : text.Substring(0, nMaxCount - 1));
            return lpClassName.Length;
        }

        /// <summary>
        /// Children of the root window, front (top of the stack) to back.
        /// </summary>
        public static bool EnumWindows(EnumWindowsCallback lpEnumFunc, IntPtr lParam)
        {
            foreach (var w in Enumerable.Reverse(Children(root)).Select(FromX).ToArray())
            {
                if (!lpEnumFunc(w, lParam)) return false;
            }
            return true;
        }

        /// <summary>
        /// Gives the process id from _NET_WM_PID (our own for our windows). X has no thread ids:
        /// the result is 1 when the process is known and 0 when not.
        /// </summary>
        public static uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId)
        {
            lpdwProcessId = Control.FromHandle(hWnd) != null ? (uint)System.Diagnostics.Process.GetCurrentProcess().Id : (uint)PropertyLong(hWnd, "_NET_WM_PID");
            return lpdwProcessId == 0 ? 0u : 1u;
        }

        public static bool IsWindowVisible(IntPtr hWnd)
        {
            var c = Control.FromHandle(hWnd);
            XWindowAttributes a;
            return c != null ? c.Visible : Attributes(hWnd, out a) && a.map_state == 2;
        }

        public static bool IsWindow(IntPtr hWnd)
        {
            XWindowAttributes a;
            return Control.FromHandle(hWnd) != null || Attributes(hWnd, out a);
        }

        /// <summary>
        /// _NET_ACTIVE_WINDOW where a window manager keeps it, otherwise the top-level window
        /// holding the input focus, or under the pointer while the focus is PointerRoot (follows it).
        /// </summary>
        public static IntPtr GetForegroundWindow()
        {
            var w = (IntPtr)PropertyLong(root, "_NET_ACTIVE_WINDOW");
            if (w == IntPtr.Zero)
            {
                int revert, rx, ry, x, y;
                IntPtr r;
                uint mask;
                lock (xlock) XGetInputFocus(display, out w, out revert);
                if (w == (IntPtr)1) lock (xlock) XQueryPointer(display, root, out r, out w, out rx, out ry, out x, out y, out mask);
            }
            w = TopLevel(w);
            return w == IntPtr.Zero ? w : FromX(w);
        }

        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            var c = Control.FromHandle(hWnd);
            if (c != null)
            {
                Action activate = () => { if (c is Form f) f.Activate(); else c.Focus(); };
                if (c.InvokeRequired) c.BeginInvoke(activate);
                else activate();
                if (!(c is Form)) return true;
                // Activate needs a window manager: the form's top-level X window is raised and focused too.
                hWnd = TopLevel(hWnd);
            }
            lock (xlock)
            {
                xError = false;
                XRaiseWindow(display, hWnd);
                XSetInputFocus(display, hWnd, 2, IntPtr.Zero);
                XSync(display, false);
                return !xError;
            }
        }

        /// <summary>
        /// Moves and sizes unless NOMOVE or NOSIZE. Without NOZORDER, HWND.TOP and HWND.TOPMOST
        /// raise the window; one of our forms is topmost after HWND.TOPMOST and no longer after
        /// HWND.NOTOPMOST or a window. Our own controls are changed on their thread.
        /// </summary>
        public static bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags)
        {
            bool move = (uFlags & SWP.NOMOVE) == 0, size = (uFlags & SWP.NOSIZE) == 0, order = (uFlags & SWP.NOZORDER) == 0;
            var c = Control.FromHandle(hWnd);
            if (c != null)
            {
                Action set = () =>
                {
                    if (move || size) c.Bounds = new Rectangle(move ? new Point(X, Y) : c.Location, size ? new Size(cx, cy) : c.Size);
                    if (order && hWndInsertAfter != HWND.TOP && c is Form f) f.TopMost = hWndInsertAfter == HWND.TOPMOST;
                    if (order && (hWndInsertAfter == HWND.TOP || hWndInsertAfter == HWND.TOPMOST)) c.BringToFront();
                };
                if (c.InvokeRequired) c.BeginInvoke(set);
                else set();
                return true;
            }
            var r = GetWindowRect(hWnd);
            lock (xlock)
            {
                xError = false;
                if (move || size) XMoveResizeWindow(display, hWnd, move ? X : r.X, move ? Y : r.Y, Math.Max(1, size ? cx : r.Width), Math.Max(1, size ? cy : r.Height));
                if (order && (hWndInsertAfter == HWND.TOP || hWndInsertAfter == HWND.TOPMOST)) XRaiseWindow(display, hWnd);
                XSync(display, false);
                return !xError;
            }
        }

        /// <summary>
        /// X windows draw no title bar of their own: the bar is empty, at the window's top.
        /// </summary>
        public static bool GetTitleBarInfo(IntPtr hwnd, ref TITLEBARINFO pti)
        {
            var r = GetWindowRect(hwnd);
            pti.rcTitleBar = new RECT(r.Left, r.Top, r.Right, r.Top);
            pti.rgstate = new int[6];
            return true;
        }

        public static int GetSystemMetrics(int nIndex)
        {
            return nIndex == SM_SWAPBUTTON && SystemInformation.MouseButtonsSwapped ? 1 : 0;
        }

        /// <summary>
        /// Mouse buttons from the pointer state, keys from the keymap; 0x8000 while held down.
        /// </summary>
        public static short GetAsyncKeyState(Keys vKey)
        {
            IntPtr r, child;
            int rx, ry, x, y;
            uint mask;
            var keymap = new byte[32];
            bool down;
            lock (xlock)
            {
                XQueryPointer(display, root, out r, out child, out rx, out ry, out x, out y, out mask);
                XQueryKeymap(display, keymap);
            }
            if (vKey == Keys.LButton) down = (mask & 0x100) != 0;
            else if (vKey == Keys.MButton) down = (mask & 0x200) != 0;
            else if (vKey == Keys.RButton) down = (mask & 0x400) != 0;
            else
            {
                int code = KeyCode(vKey);
                down = code != 0 && (keymap[code >> 3] & (1 << (code & 7))) != 0;
            }
            return down ? short.MinValue : (short)0;
        }

        /// <summary>
        /// Monitors are the screens, numbered from 1.
        /// </summary>
        public static IntPtr MonitorFromWindow(IntPtr hwnd, MONITOR dwFlags)
        {
            return (IntPtr)(Array.IndexOf(Screen.AllScreens, Screen.FromRectangle(GetWindowRect(hwnd))) + 1);
        }

        public static bool EnumDisplayMonitors(IntPtr hdc, IntPtr lprcClip, MonitorEnumProc lpfnEnum, IntPtr dwData)
        {
            var screens = Screen.AllScreens;
            for (int i = 0; i < screens.Length; i++)
            {
                var r = new RECT(screens[i].Bounds);
                if (!lpfnEnum((IntPtr)(i + 1), IntPtr.Zero, ref r, dwData)) return false;
            }
            return true;
        }

        /// <summary>
        /// X screens are not scaled per monitor: always 96 DPI.
        /// </summary>
        public static int GetDpiForMonitor(IntPtr hmonitor, int dpiType, out uint dpiX, out uint dpiY)
        {
            dpiX = dpiY = 96;
            return 0;
        }

        /// <summary>
        /// Grabs the key with its modifiers (and with any CapsLock/NumLock state) on the root
        /// window. Fails when the key has no X keycode, is already registered here, or another X
        /// client holds the grab.
        /// </summary>
        public static bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk)
        {
            var grab = new HotkeyGrab { hwnd = hWnd, id = id, mods = fsModifiers, vk = vk, keycode = KeyCode((Keys)vk) };
            grab.mask = ((fsModifiers & 1) != 0 ? Mod1Mask : 0) | ((fsModifiers & 2) != 0 ? ControlMask : 0) | ((fsModifiers & 4) != 0 ? ShiftMask : 0) | ((fsModifiers & 8) != 0 ? Mod4Mask : 0);
            lock (xlock)
            {
                if (grab.keycode == 0 || hotkeys.Any(k => k.keycode == grab.keycode && k.mask == grab.mask)) return false;
                xError = false;
                foreach (var m in lockMasks) XGrabKey(display, grab.keycode, grab.mask | m, root, false, 1, 1);
                XSync(display, false);
                if (xError)
                {
                    foreach (var m in lockMasks) XUngrabKey(display, grab.keycode, grab.mask | m, root);
                    XFlush(display);
                    return false;
                }
                hotkeys.Add(grab);
                StartWatcher();
            }
            return true;
        }

        public static bool UnregisterHotKey(IntPtr hWnd, int id)
        {
            lock (xlock)
            {
                var grab = hotkeys.FirstOrDefault(k => k.hwnd == hWnd && k.id == id);
                if (grab == null) return false;
                hotkeys.Remove(grab);
                foreach (var m in lockMasks) XUngrabKey(display, grab.keycode, grab.mask | m, root);
                XFlush(display);
            }
            return true;
        }

        /// <summary>
        /// Create, destroy, show (map), hide (unmap) and location change (configure) of top-level
        /// windows, and foreground changes (_NET_ACTIVE_WINDOW), queued to the calling thread's
        /// dispatcher.
        /// </summary>
        public static IntPtr SetWinEventHook(uint eventMin, uint eventMax, IntPtr hmodWinEventProc, WinEventDelegate lpfnWinEventProc, uint idProcess, uint idThread, uint dwFlags)
        {
            lock (xlock)
            {
                eventHooks.Add(new EventHook { min = eventMin, max = eventMax, proc = lpfnWinEventProc, dispatcher = Dispatcher.CurrentDispatcher });
                // SubstructureNotifyMask | PropertyChangeMask
                XSelectInput(display, root, (IntPtr)(0x80000 | 0x400000));
                XFlush(display);
                StartWatcher();
                return (IntPtr)eventHooks.Count;
            }
        }

        static void StartWatcher()
        {
            if (watcher != null) return;
            watcher = new Thread(() =>
            {
                var ev = Marshal.AllocHGlobal(256);
                while (true)
                {
                    lock (xlock)
                    {
                        while (XPending(display) > 0)
                        {
                            XNextEvent(display, ev);
                            OnXEvent(ev);
                        }
                    }
                    Thread.Sleep(20);
                }
            }) { IsBackground = true, Name = "X11 events" };
            watcher.Start();
        }

        static void OnXEvent(IntPtr ev)
        {
            int p = IntPtr.Size;
            var w = Marshal.ReadIntPtr(ev, 5 * p);
            switch (Marshal.ReadInt32(ev))
            {
                case KeyPress:
                    int keycode = Marshal.ReadInt32(ev, 8 * p + 20);
                    uint state = (uint)Marshal.ReadInt32(ev, 8 * p + 16) & (ShiftMask | ControlMask | Mod1Mask | Mod4Mask);
                    foreach (var k in hotkeys.Where(k => k.keycode == keycode && k.mask == state))
                    {
                        var c = Control.FromHandle(k.hwnd);
                        if (c == null) continue;
                        var m = Message.Create(k.hwnd, WM_HOTKEY, (IntPtr)k.id, (IntPtr)((k.vk << 16) | k.mods));
                        c.BeginInvoke(new Action(() => c.WindowTarget.OnMessage(ref m)));
                    }
                    break;
                case CreateNotify: RaiseWinEvent(EVENT_OBJECT_CREATE, FromX(w)); break;
                case DestroyNotify: RaiseWinEvent(EVENT_OBJECT_DESTROY, w); break;
                case MapNotify: RaiseWinEvent(EVENT_OBJECT_SHOW, FromX(w)); break;
                case UnmapNotify: RaiseWinEvent(EVENT_OBJECT_HIDE, FromX(w)); break;
                case ConfigureNotify: RaiseWinEvent(EVENT_OBJECT_LOCATIONCHANGE, FromX(w)); break;
                case PropertyNotify:
                    // For a property event the atom sits where other events keep the window.
                    if (w == XInternAtom(display, "_NET_ACTIVE_WINDOW", false)) RaiseWinEvent(EVENT_SYSTEM_FOREGROUND, GetForegroundWindow());
                    break;
            }
        }

        static void RaiseWinEvent(uint ev, IntPtr hwnd)
        {
            foreach (var hook in eventHooks.Where(h => ev >= h.min && ev <= h.max))
            {
                // OBJID_WINDOW and CHILDID_SELF: the event is about the window itself.
                hook.dispatcher.BeginInvoke(hook.proc, (IntPtr)1, ev, hwnd, 0, 0, 0u, (uint)Environment.TickCount);
            }
        }

        /// <summary>
        /// Copies the source window's area from the screen ten times a second and paints it over
        /// the destination control (which must be one of ours) and its children, as the
        /// properties say.
        /// </summary>
        public static int DwmRegisterThumbnail(IntPtr dest, IntPtr src, out IntPtr thumb)
        {
            var t = new Thumbnail { dest = Control.FromHandle(dest), src = src, timer = new System.Windows.Forms.Timer { Interval = 100 } };
            thumb = IntPtr.Zero;
            if (t.dest == null) return -1;
            t.dest.Paint += (s, e) => PaintThumbnail(t, e.Graphics, Point.Empty);
            foreach (Control child in t.dest.Controls) child.Paint += (s, e) => PaintThumbnail(t, e.Graphics, child.Location);
            t.timer.Tick += (s, e) =>
            {
                var r = t.props.rcSource.ToRectangle();
                if (!t.props.fVisible || r.Width <= 0 || r.Height <= 0 || !IsWindow(t.src)) return;
                r.Offset(t.props.fSourceClientAreaOnly ? ClientPos(t.src) : GetWindowRect(t.src).Location);
                var bmp = new Bitmap(r.Width, r.Height);
                using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(r.Location, Point.Empty, r.Size);
                t.image?.Dispose();
                t.image = bmp;
                t.dest.Invalidate(true);
            };
            t.timer.Start();
            thumb = (IntPtr)(++lastThumbnail);
            thumbnails[thumb] = t;
            return 0;
        }

        static void PaintThumbnail(Thumbnail t, Graphics g, Point offset)
        {
            if (t.image == null || !t.props.fVisible || !thumbnails.ContainsValue(t)) return;
            var attributes = new ImageAttributes();
            attributes.SetColorMatrix(new ColorMatrix { Matrix33 = t.props.opacity / 255f });
            var d = t.props.rcDestination.ToRectangle();
            d.Offset(-offset.X, -offset.Y);
            g.DrawImage(t.image, d, 0, 0, t.image.Width, t.image.Height, GraphicsUnit.Pixel, attributes);
        }

        public static int DwmUpdateThumbnailProperties(IntPtr hThumb, ref DWM_THUMBNAIL_PROPERTIES props)
        {
            Thumbnail t;
            if (!thumbnails.TryGetValue(hThumb, out t)) return -1;
            t.props = props;
            t.dest.Invalidate(true);
            return 0;
        }

        public static int DwmUnregisterThumbnail(IntPtr thumb)
        {
            Thumbnail t;
            if (!thumbnails.TryGetValue(thumb, out t)) return -1;
            thumbnails.Remove(thumb);
            t.timer.Dispose();
            t.image?.Dispose();
            t.dest.Invalidate(true);
            return 0;
        }

        /// <summary>
        /// X windows have no caption buttons drawn by a compositor: the bounds are empty.
        /// </summary>
        public static int DwmGetWindowAttribute(IntPtr hwnd, DWMWINDOWATTRIBUTE dwAttribute, out RECT pvAttribute, int cbAttribute)
        {
            pvAttribute = new RECT();
            return 0;
        }

        /// <summary>
        /// Mono's icon handles hold no user32 icon to free.
        /// </summary>
        public static bool DestroyIcon(IntPtr hIcon)
        {
            return true;
        }

        /// <summary>
        /// A process handle is its pid, given while /proc lists it.
        /// </summary>
        public static IntPtr OpenProcess(uint dwDesiredAccess, bool bInheritHandle, int dwProcessId)
        {
            return Directory.Exists("/proc/" + dwProcessId) ? (IntPtr)dwProcessId : IntPtr.Zero;
        }

        public static bool CloseHandle(IntPtr hObject)
        {
            return true;
        }

        public static bool OpenProcessToken(IntPtr ProcessHandle, uint DesiredAccess, out IntPtr TokenHandle)
        {
            TokenHandle = ProcessHandle;
            return true;
        }

        /// <summary>
        /// Answers TokenElevation only: 1 when the process's effective uid is 0.
        /// </summary>
        public static bool GetTokenInformation(IntPtr TokenHandle, int TokenInformationClass, out int TokenInformation, int TokenInformationLength, out int ReturnLength)
        {
            var uid = File.ReadLines("/proc/" + TokenHandle + "/status").First(l => l.StartsWith("Uid:")).Split('\t')[2];
            TokenInformation = uid == "0" ? 1 : 0;
            ReturnLength = sizeof(int);
            return true;
        }
    }

    /// <summary>
    /// Mono's System.Drawing copies the screen (Graphics.CopyFromScreen) through one shared X
    /// connection, which the program uses from several threads as it may on Windows; Xlib takes such
    /// calls one at a time once XInitThreads ran before any other of its calls, as this assembly loads.
    /// A class of its own: a call into WinApiPlug would first run its static constructor, which
    /// opens X connections.
    /// </summary>
    static class XThreads
    {
        [DllImport(WinApiPlug.X11)] static extern int XInitThreads();

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init() => XInitThreads();
    }
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    sealed class ModuleInitializerAttribute : Attribute { }
}
