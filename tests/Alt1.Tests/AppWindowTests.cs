/*
 * Exercises app and browser windows: address-bar and button navigation, keeping a window's own
 * layout when it is shown again, host-based permissions, event and pixel-API gating, text
 * activators, and saving a window's placement on close. UI work runs on the program's main thread
 * through OnMain, and results are polled with WaitFor. The constructor starts the shared program
 * and closes leftover windows, so each test begins with none open. AddApp registers an extra copy
 * of the clock app, and Raise fires protected Control event methods through reflection, so no real
 * mouse or keyboard input is needed.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Velrorel.Alt1;
using Velrorel.Alt1.BoundObject;
using Xunit;
using static Alt1.Tests.TestProgram;

namespace Alt1.Tests
{
    public class AppWindowTests
    {
        public AppWindowTests()
        {
            Start();
            // ToList takes a snapshot first, so closing windows, which may take them out of
            // allAppWindows, doesn't disturb the enumeration.
            OnMain(() => Program.context.allAppWindows.ToList().ForEach(w => w.Close()));
        }

        /// <summary>
        /// An app of the clock's page, with a config url of its own so that it stands beside the installed one.
        /// </summary>
        static AppConfig AddApp(string name)
        {
            // The query string is the only difference from the installed clock's url, so
            // AddApp("events") gives ".../apps/clock/appconfig.json?events" while still loading
            // the same appconfig.
            var app = new AppConfig { appName = name, bookmarkUrl = server + "/apps/clock/appconfig.json?" + name, appUrl = "./" };
            OnMain(() => Config.current.AddBookmark(app));
            return app;
        }

        static void Raise(Control control, string method, EventArgs e)
        {
            // Looks up the protected instance method by name, such as "OnClick", and calls it with
            // the given args, raising the event as a user action would; a misspelled name makes
            // GetMethod return null and the call throw.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        [Fact]
        public void AddressBarAndButtonsNavigate()
        {
            var w = OnMain(() => NisBrowser.OpenBrowser(server + "/apps/clock/"));
            // The counter below is attached only after the first page has loaded, so that load
            // isn't counted.
            Assert.True(WaitFor(() => w.webview.Title == "Clock"));
            var loads = 0;
            // Counts every frame load from here on: Notes, back to Clock, forward to Notes and the
            // reload make the 4 expected below.
            w.webview.FrameLoadEnd += (s, e) => loads++;
            OnMain(() =>
            {
                w.addressDisplay.Text = server + "/apps/notes/";
                // A carriage-return key press is what submits the typed address.
                Raise(w.addressDisplay, "OnKeyPress", new KeyPressEventArgs('\r'));
            });
            // Also waits for loading to end, so the back step starts from a settled page with a
            // history entry behind it.
            Assert.True(WaitFor(() => w.webview.Title == "Notes" && !w.webview.IsLoading));
            OnMain(() => Raise(w.backButton, "OnClick", EventArgs.Empty));
            // The address is checked as well as the title, so the window must really be back on
            // the clock page.
            Assert.True(WaitFor(() => w.webview.Title == "Clock" && w.webview.Address == server + "/apps/clock/"));
            OnMain(() => Raise(w.forwardButton, "OnClick", EventArgs.Empty));
            Assert.True(WaitFor(() => w.webview.Title == "Notes" && w.webview.Address == server + "/apps/notes/"));
            OnMain(() => Raise(w.reloadButton, "OnClick", EventArgs.Empty));
            Assert.True(WaitFor(() => loads == 4));
            // The drag handle's right-click menu hides the bar of a plain window.
            OnMain(() =>
            {
                // A right-button press at (2,2) on the drag handle, with one click, comes before
                // the menu item is looked up.
                Raise(w.borderDrag, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 2, 2, 0));
                // The item is found by its text, so renaming "Address bar" breaks this step.
                w.borderDrag.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().First(i => i.Text == "Address bar").PerformClick();
            });
            Assert.False(OnMain(() => w.AddressBar.Visible));
        }

        [Fact]
        public void RestoredWindowKeepsItsOwnLayout()
        {
            var w = OnMain(() => NisBrowser.OpenBrowser(server + "/apps/clock/"));
            // Keeps the default layout so it can be put back before this test ends.
            var layout = Config.current.defaultLayout;
            OnMain(() =>
            {
                w.SetLayout(NisWindowLayout.Normal);
                // The default is changed before the window is hidden and shown again, so if
                // showing took the default instead of its own Normal layout, the drag-handle check
                // below would fail.
                Config.current.defaultLayout = NisWindowLayout.WithTitle;
                w.SetVisibility(false);
                w.SetVisibility(true);
                Config.current.defaultLayout = layout;
            });
            Assert.True(OnMain(() => w.borderDrag.Visible));
        }

        [Theory]
        [InlineData(Permission.None, Permission.None, true)]
        [InlineData(Permission.Installed, Permission.None, true)]
        [InlineData(Permission.Gamestate, Permission.Gamestate | Permission.Pixel, true)]
        public void AppsHoldThePermissionsOfTheirHost(Permission asked, Permission granted, bool allowed)
        {
            var app = new AppConfig { bookmarkUrl = "http://perm.test/app/appconfig.json" };
            // The app's host is the bookmark url's host, "perm.test", so this entry supplies its
            // grants. The cases show that None and Installed are allowed even with nothing
            // granted, and that Gamestate is allowed when the granted set Gamestate|Pixel contains
            // it.
            OnMain(() => Config.current.appHosts["perm.test"] = new AppHost { hostName = "perm.test", permissions = granted });
            Assert.Equal(allowed, app.CheckPermission(asked));
        }

        [Theory]
        [InlineData(Permission.None, false)]
        [InlineData(Permission.Gamestate, true)]
        public void EventsReachOnlyWindowsWithThePermission(Permission granted, bool reached)
        {
            var app = AddApp("events");
            // The grant is set before the window opens, so the window starts with it.
            OnMain(() => app.GetHostConfig().permissions = granted);
            var w = OnMain(() => NisBrowser.OpenApp(server + "/apps/clock/", app, new AppOpeningInfo(AppOpenMethod.other), null));
            // Waits until the page can run scripts, so a dispatched event has somewhere to run.
            Assert.True(WaitFor(() => w.webview.CanExecuteJavascriptInMainFrame));
            OnMain(() => JsEventForwarder.DoEvent(new JsEventInterfaceNotFound(Velrorel.Alt1.nisTracker.Interfaces.chatbox)));
            // ExecutedScripts is locked while it is read, as elsewhere in these tests, because the
            // webview may add to it at the same time.
            lock (w.webview.ExecutedScripts)
            {
                // The event is recognised by its quoted name in an executed script: there is none
                // with no grant, and one with Gamestate.
                Assert.Equal(reached, w.webview.ExecutedScripts.Any(s => s.Contains("'interfacenotfound'")));
            }
        }

        [Theory]
        [InlineData(Permission.Gamestate, 400)]
        [InlineData(Permission.Pixel, 200)]
        public void RegionApiNeedsThePixelPermission(Permission granted, int status)
        {
            // The status in the name gives each theory case its own app, "api400" or "api200".
            var app = AddApp("api" + status);
            OnMain(() => app.GetHostConfig().permissions = granted);
            var w = OnMain(() => NisBrowser.OpenApp(server + "/apps/clock/", app, new AppOpeningInfo(AppOpenMethod.other), null));
            Assert.True(WaitFor(() => w.webview.CanExecuteJavascriptInMainFrame));
            // A 20×10 buffer with 4 bytes per pixel, bound at screen (100,50); the request below
            // for x=105, y=52, w=4, h=3 covers columns 5–8 and rows 2–4 of it, inside the image.
            var img = new BoundImage(new ImageBuffer(20, 10, 4), new Rectangle(100, 50, 20, 10));
            var result = 0;
            OnMain(() =>
            {
                // Registering the image under its id is what lets the bindid parameter of the
                // request resolve to it.
                w.boundBitmaps[img.id] = img;
                // The status of the api load is recorded: 400 without the Pixel grant and 200 with
                // it.
                w.webview.FrameLoadEnd += (s, e) => result = e.HttpStatusCode;
                w.webview.Load("http://alt1api/pixel/getregion?x=105&y=52&w=4&h=3&format=raw&bindid=" + img.id);
            });
            Assert.True(WaitFor(() => result == status));
        }

        [Theory]
        [InlineData("regex:(?<h>\\d{1,2}):\\d\\d", true, "12:34", "12")]
        [InlineData("regex:(?<h>\\d{1,2}):\\d\\d", true, "at 12:34", null)]
        [InlineData("regex:(?<h>\\d{1,2}):\\d\\d", false, "12:34", null)]
        [InlineData("clock", true, "clock", "")]
        [InlineData("clock", true, "Clock", null)]
        public void ActivatorsOpenTheirApp(string activator, bool active, string text, string hour)
        {
            var app = AddApp("activated");
            // The cases show that a regex activator with group h opens the app for "12:34" with h
            // = "12", but not for "at 12:34" or when inactive, and that the plain activator
            // "clock" matches only the same case.
            app.activatorObjects.Add(new AppActivator { activator = activator, fromConfig = true, active = active });
            OnMain(() => JsEventForwarder.ActivateApp(text, null));
            var w = Program.context.appWindows(app).FirstOrDefault();
            // A window must exist exactly when the case expects an hour.
            Assert.Equal(hour != null, w != null);
            if (w != null)
            {
                var info = Assert.IsType<AppOpeningInfoOcr>(w.openInfo);
                Assert.Equal(text, info.text);
                // A missing group h maps to "", which is what the plain-text case expects.
                Assert.Equal(hour, info.regexMatches.TryGetValue("h", out var h) ? h : "");
            }
            // Removing the app stops its activator from matching text in later tests.
            OnMain(() => Config.current.RemoveApp(app));
        }

        [Fact]
        public void CloseSavesThePlacementToTheAppsDockRegion()
        {
            var root = Path.GetFullPath(Path.Combine(Program.exePath, "../../../../.."));
            // The client is only started when no instance is linked yet, so client stays null if
            // one was already running and the finally block kills only what this test started.
            var client = RsInstance.Default == null ? Process.Start(new ProcessStartInfo("mono", "\"" + root + "/bin/gameclient/GameClient.exe\" --resources \"" + root + "/src/Resources\"") { UseShellExecute = false }) : null;
            try
            {
                Assert.True(WaitFor(() => RsInstance.Default != null, 30000));
                var app = AddApp("placed");
                // The window lives on the thread of its game client.
                var w = NisBrowser.OpenApp(server + "/apps/clock/", app, new AppOpeningInfo(AppOpenMethod.other), RsInstance.Default);
                Assert.True(WaitFor(() => w.Visible));
                var area = WinApiPlug.GetClientRect(w.linkedRs.hwnd, true);
                // Bounds are set on the window's own thread. Right − 250 with width 200 leaves the
                // right edge 50 pixels inside the client's right side, and the top is 20 pixels
                // below the client's top.
                w.Invoke(new Action(() => w.Bounds = new Rectangle(area.Right - 250, area.Top + 20, 200, 150)));
                w.Invoke(new Action(() => w.Close()));
                Assert.True(WaitFor(() => w.IsDisposed && !Program.context.allAppWindows.Contains(w)));
                // The scale is read only after the close, when the placement has been saved.
                var scale = w.targetScale;
                Assert.Equal(DockSides.Right | DockSides.Top, app.dockRegion.dock);
                // The expected offsets are divided by the window's horizontal scale and rounded;
                // at scale 1.25, for example, 50, 20, 200 and 150 become 40, 16, 160 and 120.
                Assert.Equal(new[] { 50, 20, 200, 150 }.Select(v => (int)Math.Round(v / scale.Width)), new[] { app.dockRegion.Left, app.dockRegion.Top, app.dockRegion.Width, app.dockRegion.Height });
                OnMain(() => Config.current.RemoveApp(app));
            }
            finally
            {
                if (client != null)
                {
                    client.Kill();
                    // Waiting for the instance to go away keeps later tests from seeing a dead
                    // client.
                    WaitFor(() => RsInstance.Default == null, 10000);
                }
            }
        }
    }
}
