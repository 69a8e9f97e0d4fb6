/*
 * Tracks each detected game client window with its own STA thread, running a message loop and a
 * WPF dispatcher that the client's toolbar and linked app windows use. Static scanning tests each
 * top-level window by title, class, visibility and size, then passes it to AddRsInstance on the
 * main thread. AddRsInstance builds the instance, which waits until the client thread's dispatcher
 * exists, then calls Startup to pin windows, set scale and reopen apps. Removing a client calls
 * Close, which closes its linked windows and toolbar and then ends the thread; the thread's exit
 * runs Dispose and raises threadClosed on the main dispatcher.
 */
using CefSharp;
using Velrorel.Alt1.overlay;
using Velrorel.Alt1.Properties;
using Velrorel.Alt1.util;
using Velrorel.Alt1.WindowCapture;
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.Windows.Forms;
using static Velrorel.Alt1.WinApiPlug;
using System.Threading;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq.Expressions;

namespace Velrorel.Alt1
{
    public class RsInstance : IDisposable
    {
        /// <summary>
        /// Process id of the client, read from the window handle in the constructor and used for
        /// the admin check, the hooks and the thread name.
        /// </summary>
        public uint pid;
        public IntPtr hwnd = IntPtr.Zero;
        public IntPtr javaControl = IntPtr.Zero;
        /// <summary>
        /// STA thread whose message loop hosts this client's toolbar and linked windows; its loop
        /// ends through CloseTask.
        /// </summary>
        public Thread thread;
        /// <summary>
        /// Dispatcher of the client thread, assigned before the constructor returns because the
        /// constructor waits for it; Close and SetPinned queue work through it.
        /// </summary>
        public Dispatcher dispatcher;
        /// <summary>
        /// Lib.TimeJs value when the window was linked; SetPinned holds off pinning until 500 units
        /// after it.
        /// </summary>
        public long foundTime;
        /// <summary>
        /// Updated by ClientClicked with Lib.Time.
        /// </summary>
        public long lastActive;
        /// <summary>
        /// True only while the client window itself is the foreground window, as last seen by
        /// CheckFocus.
        /// </summary>
        public bool rsActive;
        /// <summary>
        /// True while the foreground window is the client or any window of this process; a change
        /// of this flag fires a focus or blur event.
        /// </summary>
        public bool rsOrAlt1Active;
        public bool isFocused;
        /// <summary>
        /// Once set, FixToolbar closes the toolbar instead of creating one.
        /// </summary>
        public bool closed; //close of this rs has been triggered
        /// <summary>
        /// Scale of the client window; screen offsets are divided by it to get client pixels and
        /// client pixels are multiplied by it to get screen offsets.
        /// </summary>
        public SizeF windowScale = new SizeF(1, 1);
        public readonly RsHooks hooks;
        public readonly RsPing pinger = new RsPing();
        public readonly WindowCapturer capturer;
        public readonly AreaHighlightController highlight;
        public readonly OldHighlightApi highlightOld;

        /// <summary>
        /// Returns the first tracked instance, or null when none is tracked; ConcurrentDictionary
        /// has no defined order, so with several clients the choice is not fixed.
        /// </summary>
        public static RsInstance Default
        {
            get
            {
                return RsInstance.instances.Values.FirstOrDefault();
            }
        }


#if WPF
        public Wpf.Alt1Toolbar toolbar = null;
#endif


        //--------------------------------------



        public static ConcurrentDictionary<IntPtr, RsInstance> instances = new ConcurrentDictionary<IntPtr, RsInstance>();
        /// <summary>
        /// Holds instances whose thread is still running: added at the end of the constructor and
        /// removed when the message loop returns, just before Dispose.
        /// </summary>
        public static ConcurrentDictionary<RsInstance, int> disposingInstances = new ConcurrentDictionary<RsInstance, int>();
        /// <summary>
        /// Raised on the main dispatcher after a client thread has finished and disposed its
        /// instance.
        /// </summary>
        public static event Action threadClosed = null;


        /// <summary>
        /// Runs on the calling thread and blocks until the new thread has created its dispatcher.
        /// The admin check warns only when the client's process owner is elevated and this process
        /// is not, and the dialog can turn the warning off permanently.
        /// </summary>
        public RsInstance(IntPtr hwnd)
        {
            Console.WriteLine("new RS hwnd linked");
            this.hwnd = hwnd;
            WinApiPlug.GetWindowThreadProcessId(hwnd, out pid);
            foundTime = Lib.TimeJs();

            if(!Config.current.dontWarnIfRsIsAdmin)
            {
                var rsAdmin = DetectAdmin.IsProcessOwnerAdmin((int)pid);
                var OurAdmin = DetectAdmin.IsAdministrator();
                if(rsAdmin && !OurAdmin)
                {
                    var dialog = new menus.InfoDialogDontShowAgain("Incompatible RS Client", "Runescape is running as admin while Alt1 is not running as admin. Many Alt1 features will be broken. To fix this either run Runescape as normal user or run Alt1 as admin as well.", "Don't show again", () => {
                        Config.current.dontWarnIfRsIsAdmin = true;
                    });
                    dialog.Show();
                }
            }

            hooks = new RsHooks(pid, hwnd);
            capturer = new WindowCapturer(this);
            highlight = new AreaHighlightController(this);
            highlightOld = new OldHighlightApi(highlight);

            // Signalled from the new thread once dispatcher is set; the WaitOne below keeps Close
            // or SetPinned from reading a null dispatcher.
            var wait = new AutoResetEvent(false);

            thread = new Thread(new ThreadStart(() => {
                var context = new ApplicationContext(); //this applicationcontext can actually work well for hwnd based windows
                dispatcher = Dispatcher.CurrentDispatcher;
                wait.Set();
                // Blocks for the life of the client and returns after Application.ExitThread in
                // CloseTask; the cleanup below then runs on this thread.
                Application.Run(context);
                int o;
                disposingInstances.TryRemove(this, out o);
                Dispose();
                // Listeners run on the main thread, not on the ending client thread.
                Program.dispatcher.BeginInvoke(new Action(() => {
                    if (threadClosed!=null) threadClosed();
                }));

                Program.CheckSystemEventsHandlersForFreeze();
            }));
            thread.Name = "RsClientThread_"+pid;
            // WPF and WinForms windows created on this thread, such as the toolbar, need an STA
            // apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            wait.WaitOne();
            wait.Dispose();
            disposingInstances.TryAdd(this, 0);
        }

        /// <summary>
        /// Second setup phase on the main thread, after construction. Each bookmark flagged during
        /// an earlier close has its flag cleared before it is opened, so it reopens once per client
        /// appearance; the open task is not awaited.
        /// </summary>
        public void Startup()
        {
            Lib.AssertThreadMain();

            SetPinned();
            SetScale(false);
#if WPF
            Wpf.Alt1Toolbar.FixState();
#endif
            IconManager.SetIcon();

            if (Config.current.reopenAppsOnRsOpen)
            {
                foreach (var app in Config.current.bookmarks.Where(bm => bm.reopenOnRsFound))
                {
                    app.reopenOnRsFound = false;
                    Lib.Forget(NisBrowser.OpenApp(new NisBrowser.AppOpenArgs()
                    {
                        appConfig = app,
                        linkedrs = this,
                        openInfo = new AppOpeningInfo(AppOpenMethod.other),
                        minimized = app.reopenMinized,
                    }));
                    Output.Log("reopened app: " + app.appName);
                }
            }
        }

        public void Close()
        {
            // Returns at once; the teardown runs later on the client thread.
            dispatcher.BeginInvoke(new Action(CloseTask));
        }

        //non threadsafe, run on RsClient thread
        void CloseTask()
        {
            // Set first so that FixToolbar below closes the toolbar rather than creating a new
            // one.
            closed = true;

            bool loopdone = false;
#if WPF
            bool toolbarclosed = toolbar==null;
#else
            bool toolbarclosed = true;
#endif

            // Called after the loop and after each toolbar or window close. It ends the message
            // loop and shuts down the dispatcher only when the loop is done, the toolbar is gone
            // and no linked window owned by this thread remains; windows on other threads are not
            // waited for.
            var TryCloseThread = new Action(() =>
            {
                if (loopdone && toolbarclosed) //we wait untill all linked nis windows are closed
                {
                    if (Program.context.appWindows(this).Where(w=>!w.InvokeRequired).Count() == 0)
                    {
                        Application.ExitThread();
                        dispatcher.InvokeShutdown();
                    }
                }
            });

            EventHandler closelistener = (s, e) => TryCloseThread();

            // Hooked before FixToolbar closes the toolbar so that the Closed event is not missed.
#if WPF
            if (toolbar!=null) toolbar.Closed += (s, e) => { toolbarclosed = true; TryCloseThread(); };
#endif

            FixToolbar();

            foreach (var window in Program.context.appWindows(this).ToArray()) //copy in case closing updates the appWindows
            {
                //If configured, reopen app next time RS opens
                if (window.appConfig != null && Config.current.closeAppsOnRsClose)
                {
                    // Startup for the next found client reopens this bookmark, hidden again if the
                    // window is hidden now.
                    window.appConfig.reopenOnRsFound = true;
                    window.appConfig.reopenMinized = window.windowHidden;
                }

                // Windows on this thread are closed directly; windows owned by other threads are
                // closed on their own thread.
                if (!window.InvokeRequired)
                {
                    window.Close();
                    window.Disposed += closelistener;
                }
                else
                {
                    //Closed event will fire elsewhere
                    window.BeginInvoke(new Action(window.Close));
                }
            }

            // Until this is set, a toolbar or window closing during the steps above cannot end the
            // thread early.
            loopdone = true;
            TryCloseThread();
        }

        /// <summary>
        /// With right-click detection on and a non-desktop capture method, a right click is checked
        /// 100 ms later on a thread-pool task, and any other click clears the state at once on the
        /// calling thread.
        /// </summary>
        public void ClientClicked(bool rightbutton)
        {
            lastActive = Lib.Time();
            if (Config.current.rightclickDetect && capturer.GetMethod() != CaptureMethod.Desktop)
            {
                //click mouse checks were too slow, run them outside of RsClient thread
                if(rightbutton) Task.Delay(100).ContinueWith(a => {
                    RightclickDetect.CheckRightclick(this);
                });
                else RightclickDetect.ClearTrans(this);
            }
        }



        /// <summary>
        /// Repeated calls never create a second toolbar: one is created only when none exists,
        /// otherwise it is closed and dropped.
        /// </summary>
        public void FixToolbar()
        {
#if WPF
            if (Config.current.showToolbar && !closed)
            {
                if (toolbar == null)
                {
                    toolbar = new Wpf.Alt1Toolbar(this);
                    toolbar.Show();
                }
            }
            else
            {
                if (toolbar != null)
                {
                    toolbar.Close();
                    toolbar = null;
                }

            }
#endif
        }


        /// <summary>
        /// Runs on the client thread after its message loop ends and resets the taskbar progress
        /// shown on the client window.
        /// </summary>
        public void Dispose()
        {
            //Hiding and clearing Taskbar Progressbar
            TaskbarProgress.SetState(hwnd, TaskbarProgress.TaskbarStates.NoProgress);
            TaskbarProgress.SetValue(hwnd, 0.0, 100.0);

            Output.Log("rsinstance disposed");
        }

        public void SetPinned()
        {
            // Within 500 of discovery the method reschedules itself 600 later. For example, found
            // at 1000 and called at 1200, it retries near 1800, where 1000 > 1300 is false and
            // pinning goes ahead.
            if(foundTime > Lib.TimeJs() - 500)
            {
                Lib.Delay(this.SetPinned, 600, 1, false);
                return;
            }

            // FixPinned runs on the client thread with a null target, meaning all linked windows;
            // WindowTracker is then told that the client window moved.
            dispatcher.BeginInvoke(new Action<AppConfig>(FixPinned), new object[] { null });
            WindowTracker.WindowMoved(hwnd, false, true);
        }

        //rsclient thread
        public void FixPinned(AppConfig targetConfig = null)
        {
            // A window with a bookmark is pinned when pinning is allowed in config and in its
            // bookmark, and repinned if its pin points at another handle; otherwise it is
            // unpinned. With targetConfig set, only that bookmark's windows are touched. A window
            // without a bookmark is handled only in the full pass: unpinned when pinning is off,
            // then redrawn.
            foreach (var window in Program.context.appWindows(this).ToArray())
            {
                var rspinned = Config.current.allowPinning && window.linkedRs!=null;
                var appconfig = window.appConfig;
                if (appconfig != null)
                {
                    if (targetConfig != null && appconfig != targetConfig) continue;

                    bool pinned = rspinned && appconfig.pinned;

                    if(pinned) {
                        if (window.pinLink == null || window.pinLink.parentHwnd != window.linkedRs.hwnd) window.PinToRs();
                    }

                    if (!pinned && window.pinLink != null)
                        WindowTracker.UnpinWindow(window.pinLink);
                }
                if(appconfig == null && targetConfig == null) //if appconfig==null, this is the navbar with the link to the rs window
                {
                    if (!rspinned && window.pinLink != null)
                        WindowTracker.UnpinWindow(window.pinLink);
                    window.DrawSettingsTS();
                }
            }
        }

        public static void SetScaleAll(bool forceRerender)
        {
            foreach (var inst in instances.Values)
            {
                inst.SetScale(forceRerender);
            }
        }
        /// <summary>
        /// An override of -1 means the window's DPI scale is read; any other value is used for both
        /// axes. Nothing happens unless the scale changed, and pinned windows of this client are
        /// laid out again only when forceRerender is set, iterating a copy under the read lock.
        /// </summary>
        public void SetScale(bool forceRerender)
        {
            SizeF newscale;
            if (Config.current.overrideScale == -1)
                newscale = DpiStuff.GetWindowScale(hwnd);
            else
                newscale = new SizeF(Config.current.overrideScale, Config.current.overrideScale);

            if (windowScale != newscale)
            {
                Console.WriteLine("rs scale attempted");

                windowScale = newscale;

                if(forceRerender)
                {
                    WindowTracker.pinnedWindowsLock.EnterReadLock();

                    try
                    {

                        foreach (var wt in WindowTracker.pinnedWindows.ToArray())
                        {
                            if (wt.parentHwnd == hwnd)
                            {
                                wt.OnMoveEnd();
                            }
                        }
                    }
                    finally
                    {
                        WindowTracker.pinnedWindowsLock.ExitReadLock();
                    }
                }
                
            }

        }

        /// <summary>
        /// Subtracts the client-area origin, then divides by scale: origin (100,50), scale 1.5 and
        /// screen (400,200) give (300,150)/1.5 = (200,100).
        /// </summary>
        public Point ScreenToClient(Point pnt)
        {
            var clientpos = WinApiPlug.ClientPos(hwnd);
            pnt.X += -clientpos.X;
            pnt.Y += -clientpos.Y;
            pnt.X = (int)Math.Round(pnt.X / windowScale.Width);
            pnt.Y = (int)Math.Round(pnt.Y / windowScale.Height);
            return pnt;
        }

        /// <summary>
        /// Converts both corners separately, so width and height come from rounded converted edges
        /// rather than from scaling the size.
        /// </summary>
        public Rectangle ScreenRectToClient(Rectangle rect)
        {
            Point tl = ScreenToClient(rect.Location);
            Point br = ScreenToClient(new Point(rect.Right, rect.Bottom));
            return new Rectangle(tl.X, tl.Y, br.X - tl.X, br.Y - tl.Y);
        }

        /// <summary>
        /// Reverses ScreenToClient by scaling first and then adding the origin (subtracting its
        /// negation): (200,100) at scale 1.5 with origin (100,50) gives (400,200).
        /// </summary>
        public Point ClientToScreen(Point pnt)
        {
            var clientpos = WinApiPlug.ClientPos(hwnd);
            pnt.X = (int)Math.Round(pnt.X * windowScale.Width);
            pnt.Y = (int)Math.Round(pnt.Y * windowScale.Height);
            pnt.X -= -clientpos.X;
            pnt.Y -= -clientpos.Y;
            return pnt;
        }

        public Rectangle ClientRectToScreen(Rectangle rect)
        {
            Point tl = ClientToScreen(rect.Location);
            Point br = ClientToScreen(new Point(rect.Right, rect.Bottom));
            return new Rectangle(tl.X, tl.Y, br.X - tl.X, br.Y - tl.Y);
        }

        /// <summary>
        /// Uses only the horizontal scale.
        /// </summary>
        public int ClientLengthToScreen(int length)
        {
            return (int)Math.Round(length * windowScale.Width);
        }

        /// <summary>
        /// Runs CheckFocus on every client, which refreshes focus state and reapplies the frame
        /// cap.
        /// </summary>
        public static void FixFpsCaps()
        {
            foreach (var rs in instances.Values)
            {
                rs.CheckFocus();
            }
        }

        /// <summary>
        /// Focus events fire only when the combined client-or-own-process flag changes. Returns
        /// false when the hooks are still not in place after HookIfNeeded, and then no cap is set.
        /// </summary>
        public bool CheckFocus() //returns true if focused
        {
            var activewindow = WinApiPlug.GetForegroundWindow();
            bool rsDirectlyFocused = false;
            bool rsThreadFocused = false;
            if (activewindow == hwnd)
            {
                rsDirectlyFocused = true;
            }
            else
            {
                var currentprocessid = Process.GetCurrentProcess().Id;
                uint activewindowid;
                WinApiPlug.GetWindowThreadProcessId(activewindow, out activewindowid);
                if (activewindowid == currentprocessid)
                {
                    rsThreadFocused = true;
                }
            }

            int cap = 0;

            bool focused = rsDirectlyFocused || rsThreadFocused;

            if(rsOrAlt1Active != focused)
            {
                rsOrAlt1Active = focused;
                if (rsOrAlt1Active) JsEventForwarder.DoEvent(new JsEventRsFocus(), "", null, this, null);
                else JsEventForwarder.DoEvent(new JsEventRsBlur(), "", null, this, null);
            }

            if (rsDirectlyFocused != rsActive )
            {
                rsActive = rsDirectlyFocused;
            }

            hooks.HookIfNeeded(this);
            if (!hooks.hooked) return false;
            hooks.SetFpsCap(cap);

            return true;
        }

        

        public double GetFps()
        {
            // -1 means no hook is available.
            if (hooks==null || !hooks.hooked) return -1;
            return hooks.GetFps();
        }

        //--------------------------------

        public static void ScanWindowsForRs()
        {
            object data = new WinApiPlug.SearchData();
            // Every top-level window goes to FindRsProc, which always returns true so enumeration
            // continues.
            WinApiPlug.EnumWindows(FindRsProc, ref data); //auto scan on startup
        }


        public static bool FindRsProc(IntPtr window, ref object obj)
        {
            if (RsInstance.IsRsHwnd(window))
            {
                RsInstance.AddRsInstance(window);
            }

            return true;
        }

        /// <summary>
        /// A window qualifies by title (an exact or prefixed match, or a debug-only match), then
        /// must not have class Ghost, must be visible, must be at least 200 by 200 and must have
        /// the highest style bit clear. A matching window 150 tall is ignored until it grows.
        /// </summary>
        public static bool IsRsHwnd(IntPtr window)
        {
            String text = WinApiPlug.GetWindowText(window);
            if (Config.current.debugPinNotepad && text.Contains(" - Notepad")) return true;

            bool isRsWindow = false;

            if (text.StartsWith("SwiftKit for RuneScape")) isRsWindow = true;
            if (text == "RuneScape") isRsWindow = true;
            if (text.StartsWith("RuneScape (Comp")) isRsWindow = true;
            if (isRsWindow)
            {
                if (WinApiPlug.GetWindowClassName(window) == "Ghost") isRsWindow = false; //Ghost is the class used when RS is starting on windows 10 and 64bit, we ignore the window until it actually opens
                if (!WinApiPlug.IsWindowVisible(window)) isRsWindow = false;
                var windowrect = WinApiPlug.GetWindowRect(window);
                if (windowrect.Height < 200 || windowrect.Width < 200) isRsWindow = false;
                if ((WinApiPlug.GetWindowLong(window, WinApiPlug.GWL.STYLE) & int.MinValue) != 0) isRsWindow = false;
            }

            return isRsWindow;
        }

        /// <summary>
        /// Removes the map entry before closing, so lookups stop finding the instance while its
        /// thread shuts down; unknown handles are only logged.
        /// </summary>
        public static void RemoveRsInstance(IntPtr window)
        {
            Lib.AssertThreadMain();

            RsInstance inst;
            if (RsInstance.instances.TryRemove(window, out inst))
            {
                inst.Close();
                IconManager.SetIcon();
            }
            else
            {
                Output.Log("tried to remove rs instance that isn't tracked");
            }
        }

        public static bool IsLinkedHwnd(IntPtr hwnd)
        {
            return instances.ContainsKey(hwnd);
        }

        public static void AddRsInstance(IntPtr window)
        {
            Lib.AssertThreadMain();
            // Zero handles, and any handle seen while the program is closing, are ignored.
            if(window == IntPtr.Zero || Program.closing)
            {
                return;
            }
            RsInstance added = null;
            // added stays null when the handle is already tracked, so Startup runs only for a
            // newly created instance.
            instances.GetOrAdd(window, (wnd) =>
            {
                added = new RsInstance(window);
                return added;
            });

            if (added != null) added.Startup();
        }
    }
}
