/*
 * Hosts a CefSharp page inside a skinned NisWindow, either as an app tied to an AppConfig or as a
 * plain browsing window. The static OpenApp and OpenBrowser overloads all go through Create, which
 * checks the url and builds the window on the dispatcher thread of the linked RsInstance, or on
 * the program dispatcher when there is none. The constructor then wires the webview, address bar,
 * search panel and menu events. Address and loading changes drive SetAddressBar and SetFavButton,
 * which repaint button images from the webview's navigation state. For apps, placement, pinning
 * and address-bar choice are written into the shared AppConfig and Config.current is invalidated;
 * plain windows keep these on the form only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp;
using Newtonsoft.Json.Linq;
using Velrorel.Alt1;
using Velrorel.Alt1.BoundObject;
using Velrorel.Alt1.customControls;
using CefSharp.WinForms;
using Velrorel.Alt1.Properties;
using Timer = System.Threading.Timer;

namespace Velrorel.Alt1 {
    //The browser window with the embedded chromium instance
    public class NisBrowser : NisWindow, IAlt1BrowserWindow
    {

        //the IAlt1BrowserWindow interface

        public string tooltip = "";
        public string overlayGroupName = "";
        public List<String> overlayGroupsFrozen = new List<String>();
        public Dictionary<string, int> overlayGroupZindex = new Dictionary<string, int>();

        /// <summary>
        /// Window handle captured in the constructor, either at once or when HandleCreated fires;
        /// it stays IntPtr.Zero until then.
        /// </summary>
        public IntPtr cachedHandle = IntPtr.Zero;

        /// <summary>
        /// On close, devtools popups are left alone and every other popup that is not disposed gets
        /// CloseBrowser(false).
        /// </summary>
        public List<IBrowser> popups = new List<IBrowser>();//a list of chrome popups and devtools windows

        public Dictionary<String, OCR.AAFontImport> ocrFonts = new Dictionary<string, OCR.AAFontImport>();//list of extra fonts that are loaded in with loadFont()


        /// <summary>
        /// Options passed from the OpenApp and OpenBrowser overloads to Create and the constructor.
        /// Every field may be left empty: no appConfig gives a plain window with the address bar
        /// shown, and no linkedrs makes Create use Program.dispatcher.
        /// </summary>
        public class AppOpenArgs{
            public AppConfig appConfig;
            public AppOpeningInfo openInfo;
            public RsInstance linkedrs;
            /// <summary>
            /// When true, the window is hidden with SetVisibility(false) before Show() is called.
            /// </summary>
            public bool minimized;
        }


        //opens an url as an app if it's registered in a registered appconfig
        public static bool TryOpenAppFromUrl(string url)
        {
            // Relative or malformed urls are rejected here, before any config lookup.
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
            {
                Output.Log("invalid openapp url");
                return false;
            }
            var c = AppConfig.GetAppconfig(uri);
            if (c == null)
            {
                Output.Log("openapp app config not found in app list");
                return false;
            }
            // Returns true once a config matches, not once a window exists: OpenApp is handed to
            // Lib.Forget without being awaited, so init or creation failures only show in the log.
            Lib.Forget(OpenApp(new AppOpenArgs() { appConfig = c, openInfo = new AppOpeningInfo(AppOpenMethod.other), linkedrs = RsInstance.Default }));
            return true;
        }


        //open app defined by the passed in app config
        public static async Task<NisBrowser> OpenApp(AppConfig appconfig, RsInstance linkedrs)
        {
            // Marks the open as coming from the systray, the only method the constructor counts in
            // Config.current.UpdateAppUsage.
            return await OpenApp(new AppOpenArgs() { appConfig = appconfig, openInfo = new AppOpeningInfo(AppOpenMethod.systray), linkedrs = linkedrs });
        }


        //open app defined by the passed in app config
        public static async Task<NisBrowser> OpenApp(AppConfig appconfig, AppOpeningInfo openinfo, RsInstance linkedrs)
        {
            return await OpenApp(new AppOpenArgs() { appConfig = appconfig, openInfo = openinfo, linkedrs = linkedrs });
        }

        //open app defined by the passed in app config
        public static async Task<NisBrowser> OpenApp(AppOpenArgs args)
        {
            // A missing config or a failed init returns null and no window is made.
            if (args.appConfig == null)
            {
                Output.Log("Tried to open app without appconfig");
                return null;
            }
            // Init must finish first, because Create refuses any config still flagged needsInit.
            if (args.appConfig.needsInit)
            {
                if (!await args.appConfig.TryInitAsync()) //downloads the config from the remote if needed
                {
                    Output.Log("failed to init app " + args.appConfig.appUrl);
                    return null;
                }
            }
            // The window opens at the config's absoluteUrl; no other url is taken by this
            // overload.
            return Create(args.appConfig.absoluteUrl, args);
        }

        //open app from the specified url defined by the passed in app config 
        public static NisBrowser OpenApp(string url, AppConfig appConfig, AppOpeningInfo openinfo, RsInstance linkedrs)
        {
            // This overload does not run init; Create returns null if the config still needs it.
            return Create(url, new AppOpenArgs() { appConfig = appConfig, openInfo = openinfo, linkedrs = linkedrs });
        }


        //create a browser window that opens the url as a normal webpage
        public static NisBrowser OpenBrowser(string url)
        {
            // Empty args: the address bar is shown and the program dispatcher is used.
            return Create(url, new AppOpenArgs() { });
        }


        /// <summary>
        /// Both checks run before any window exists; each rejection logs and returns null.
        /// </summary>
        static NisBrowser Create(string url, AppOpenArgs args)
        {
            if (args.appConfig != null && args.appConfig.needsInit)
            {
                Output.Log("Tried to open uninitialized app.");
                return null;
            }
            if (!Lib.ValidateConfigUrl(url))
            {
                Output.Log("Tried to open browser using an invalid url");
                return null;
            }
            // The closed check sits inside the lambda so it is evaluated on the dispatcher thread
            // at creation time; a closed RsInstance yields null, and Show is then skipped through
            // the null-conditional calls.
            Func<NisBrowser> createWindow = () =>
            {
                if (args.linkedrs != null && args.linkedrs.closed)
                {
                    return null;
                }
                var nw = new NisBrowser(url, args);
                if (args.minimized)
                {
                    nw.SetVisibility(false);
                }
                return nw;
            };
            NisBrowser window = null;
            if (Config.current.experimentalThreadPerBrowser)
            {
                var wait = new AutoResetEvent(false);
                var thread = new Thread(() =>
                {
                    window = createWindow();
                    wait.Set();
                    if (window != null)
                    {
                        window.ShowDialog();
                    }
                }) { Name = "appthread" + (args.appConfig != null ? args.appConfig.appName : "browser"), IsBackground = false }; //with a foreground thread the alt1 process stays working if rs gets closed and people might start rs again later
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                wait.WaitOne();
                wait.Close();
                return window;
            }

            // The window must be built on the thread of the dispatcher that owns the linked
            // instance. Invoke blocks until the lambda has run there, so the caller still gets the
            // created window back.
            var dispatcher = (args.linkedrs != null ? args.linkedrs.dispatcher : Program.dispatcher);
            if (dispatcher.Thread.ManagedThreadId != System.Threading.Thread.CurrentThread.ManagedThreadId)
            {
                window = dispatcher.Invoke(() =>
                {
                    var w = createWindow();
                    w?.Show();
                    return w;
                });
            }
            else
            {
                // Already on the right thread, so the window is created directly.
                window = createWindow();
                window?.Show();
            }

            return window;
        }

        /// <summary>
        /// Set only when the passed config has isApp true; bookmark configs leave this null and
        /// only lend their showAddress value.
        /// </summary>
        public AppConfig appConfig;
        /// <summary>
        /// True when another app window already uses the same AppConfig; such a window starts at
        /// the default size instead of the saved dockRegion.
        /// </summary>
        public bool isSecond;

        public string url;
        /// <summary>
        /// Starts as the host of the opening url, then is replaced on each main-frame load by
        /// Lib.GetConfigHost, or "" if that throws.
        /// </summary>
        public string host;
        /// <summary>
        /// Address bar visibility for windows without appConfig; for apps appConfig.showAddress
        /// decides instead.
        /// </summary>
        public bool addressShown;

        public Alt1BoundObject boundObject;
        public Alt1Browser webview;
        /// <summary>
        /// Checked in CloseEvent: while false and the browser is initialized, closing the form is
        /// cancelled.
        /// </summary>
        public bool webviewClosed = false;

        /// <summary>
        /// Config found on the current page through appIdentify; cleared on every address change,
        /// and while set the add-app button is shown for plain windows.
        /// </summary>
        public AppConfigImport importedConfig;
        public Uri importedConfigUrl;

        public AppOpeningInfo openInfo;

        private System.ComponentModel.IContainer components;
        public StrechPanel AddressBar;
        public System.Windows.Forms.TextBox addressDisplay;
        public System.Windows.Forms.Panel forwardButton;
        public System.Windows.Forms.Panel backButton;
        public System.Windows.Forms.Panel reloadButton;
        public System.Windows.Forms.Panel buttonAddApp;
        public System.Windows.Forms.Panel favoriteButton;
        public Label appNameLabel;
        public CheckBox settingsPixels;
        public CheckBox settingsGamestate;
        public CheckBox settingsTooltips;
        public CheckBox settingsAddress;
        public Label label1;
        public CheckBox settingsPinned;
        private HelpIcon helpIcon1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel searchPanel;
        private System.Windows.Forms.Button searchCloseButton;
        private System.Windows.Forms.Button searchFindButton;
        private System.Windows.Forms.TextBox searchTextbox;
        private StrechPanel searchBorderR;
        private StrechPanel searchBorderB;
        private System.Windows.Forms.Panel searchBorderBR;

        /// <summary>
        /// Builds with an empty url and empty args; at design time the main constructor stops
        /// before the url is parsed.
        /// </summary>
        internal NisBrowser() : this("", new AppOpenArgs()) { }

        NisBrowser(string iurl, AppOpenArgs args) : base(args.linkedrs)
        {
            InitializeComponent();

            enableSettingsPanel = false;

            // In the designer, stop here so no skin, Uri or Chromium browser is created.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                return;
            }

            SetLook(Config.current.skinId, Config.current.defaultLayout);

            openInfo = args.openInfo;
            // new Uri throws on a relative or empty url, so the url must be absolute by now;
            // Create checks it with Lib.ValidateConfigUrl first.
            this.host = new Uri(iurl).Host;
            this.url = iurl;

            // Looks through the already open app windows for one with the same config to decide
            // isSecond; this window is not yet in that list while its constructor runs.
            if (args.appConfig != null)
            {
                isSecond = false;
                foreach (var win in Program.context.allAppWindows)
                {
                    if (win.appConfig == args.appConfig)
                    {
                        isSecond = true;
                        break;
                    }
                }
            }

            // Only configs with isApp become this window's appConfig; a bookmark config supplies
            // just its showAddress, and no config at all shows the address bar.
            if (args.appConfig != null)
            {
                if (args.appConfig.isApp)
                {
                    appConfig = args.appConfig;
                }
                else
                {
                    addressShown = args.appConfig.showAddress;
                }
            }
            else
            {
                addressShown = true;
            }

            if (appConfig != null)
            {
                if (openInfo.openMethod == AppOpenMethod.systray)
                {
                    //only log actual times app is opened from systray
                    Config.current.UpdateAppUsage(appConfig);
                }

                // The first window of an app takes the saved dockRegion; later windows, and apps
                // with no saved region, start from defaultWidth and defaultHeight.
                if (!isSecond && appConfig.dockRegion != null)
                {
                    dockRegion = appConfig.dockRegion;
                }
                else
                {
                    dockRegion = new DockedRegion();
                    dockRegion.Width = appConfig.defaultWidth;
                    dockRegion.Height = appConfig.defaultHeight;
                }

                // Size limits come from the config here and are refreshed by SetAppSettings when
                // the page reports its own config.
                this.maxWidth = appConfig.maxWidth;
                this.minWidth = appConfig.minWidth;
                this.maxHeight = appConfig.maxHeight;
                this.minHeight = appConfig.minHeight;
            }

            // The bound object is made after appConfig is settled because it receives that value,
            // which is null for plain windows.
            webview = new Alt1Browser(url);
            boundObject = new Alt1BoundObject(appConfig, this);

            // With legacy binding, registered objects are available to pages without an explicit
            // bind call; the JavaScript binding API is turned off.
            webview.JavascriptObjectRepository.Settings.LegacyBindingEnabled = true;
            webview.JavascriptObjectRepository.Settings.JavascriptBindingApiEnabled = false;

            // Registered under the name alt1 with isAsync false, so page script calls it
            // synchronously.
            webview.JavascriptObjectRepository.Register("alt1", boundObject, false, null);

            ZoomWebview();

            webview.Width = contentPanel.Width;
            webview.Height = contentPanel.Height;
            contentPanel.Controls.Add(webview);
            webview.Dock = DockStyle.Fill;//sets the size when browser becomes initialized

            // Growing contentPanel by one pixel after browser init forces a layout pass so the
            // docked webview takes its real size; BeginInvoke moves the change onto the UI thread
            // because this event can be raised off it.
            Action poke = () => { contentPanel.Width += 1; };
            webview.IsBrowserInitializedChanged += (object o, EventArgs e) => { this.BeginInvoke(poke); };

            webview.LoadingStateChanged += Webview_LoadingStateChanged;
            webview.HandleCreated += webview_HandleCreated;

            webview.LoadError += webview_LoadError;
            webview.AddressChanged += webview_AddressChanged;
            webview.FrameLoadEnd += webview_FrameLoadEnd;
            webview.FrameLoadStart += webview_FrameLoadStart;
            SetScale(true);

            SetAddressBar();

            settingsAddress.Click += (s, e) => setAddress(settingsAddress.Checked);
            settingsPinned.Click += (object sender, EventArgs e) => setPinned(settingsPinned.Checked);
            settingsGamestate.Click += (object sender, EventArgs e) => appConfig.GetHostConfig().SetPermission(Permission.Gamestate, settingsGamestate.Checked);
            settingsTooltips.Click += (object sender, EventArgs e) => appConfig.GetHostConfig().SetPermission(Permission.Overlay, settingsTooltips.Checked);
            settingsPixels.Click += (object sender, EventArgs e) => appConfig.GetHostConfig().SetPermission(Permission.Pixel, settingsPixels.Checked);
            // Enter loads the typed text directly in the webview; marking it handled keeps the key
            // out of the text box.
            addressDisplay.KeyPress += (object sender, KeyPressEventArgs e) =>
            {
                if (e.KeyChar == '\r')//enter
                {
                    webview.Load(addressDisplay.Text);
                    e.Handled = true;
                }
            };
            favoriteButton.Click += (object sender, EventArgs e) =>
            {
                SetBookmark();
            };
            forwardButton.Click += (object sender, EventArgs e) =>
            {
                webview.Forward();
            };
            backButton.Click += (object sender, EventArgs e) =>
            {
                webview.Back();
            };
            reloadButton.Click += (object sender, EventArgs e) =>
            {
                webview.Reload(true);
            };
            buttonAddApp.Click += (object sender, EventArgs e) =>
            {
                AppAddWindow.Create(importedConfigUrl, importedConfig, this);
            };
            // Hover images change only while that navigation is possible, so an unavailable button
            // keeps the inactive image that SetAddressBar chose.
            forwardButton.MouseEnter += (object sender, EventArgs e) =>
            {
                if (webview.CanGoForward)
                {
                    forwardButton.BackgroundImage = Properties.Resources.forwardbutton3;
                }
            };
            forwardButton.MouseLeave += (object sender, EventArgs e) =>
            {
                if (webview.CanGoForward)
                {
                    forwardButton.BackgroundImage = Properties.Resources.forwardbutton2;
                }
            };
            backButton.MouseEnter += (object sender, EventArgs e) =>
            {
                if (webview.CanGoBack)
                {
                    backButton.BackgroundImage = Properties.Resources.backbutton3;
                }
            };
            backButton.MouseLeave += (object sender, EventArgs e) =>
            {
                if (webview.CanGoBack)
                {
                    backButton.BackgroundImage = Properties.Resources.backbutton2;
                }
            };
            // The reload hover image is skipped while loading, leaving the loading image from
            // SetAddressBar in place.
            reloadButton.MouseEnter += (object sender, EventArgs e) =>
            {
                if (!webview.IsLoading)
                {
                    reloadButton.BackgroundImage = Properties.Resources.reloadbutton3;
                }
            };
            reloadButton.MouseLeave += (object sender, EventArgs e) =>
            {
                if (!webview.IsLoading)
                {
                    reloadButton.BackgroundImage = Properties.Resources.reloadbutton2;
                }
            };
            buttonAddApp.MouseEnter += (object sender, EventArgs e) =>
            {
                buttonAddApp.BackgroundImage = Properties.Resources.addapphover;
            };
            buttonAddApp.MouseLeave += (object sender, EventArgs e) =>
            {
                buttonAddApp.BackgroundImage = Properties.Resources.addapp;
            };
            // The favourite image depends on bookmark and app state, so hover only passes the
            // hover flag to SetFavButton.
            favoriteButton.MouseEnter += (object sender, EventArgs e) =>
            {
                SetFavButton(true);
            };
            favoriteButton.MouseLeave += (object sender, EventArgs e) =>
            {
                SetFavButton(false);
            };

            //settings button behaviour
            SettingsClick += (object sender, MouseEventArgs e) =>
            {
                if (e.Button == MouseButtons.Right)
                {
                    //right click opens devtools
                    webview.ShowDevTools(new WindowInfo()
                    {
                        RuntimeStyle = CefRuntimeStyle.Alloy,
                    }, 0, 0);
                }
                else
                {
                    //left click opens settings
                    if (appConfig != null)//null if browser window is not an app
                    {
                        AppSettingsWindow.ShowSettings(appConfig);
                    }
                }
            };
            // Move and Resize share one handler, so every drag or resize writes the region back to
            // the app config.
            BuildDragContext += NisBrowser_BuildDragContext;
            Resize += NisBrowser_Resize;
            Move += NisBrowser_Resize;
            Shown += NisBrowser_Shown;
            // The handle may not exist yet, so the capture is deferred to HandleCreated when
            // needed.
            if (IsHandleCreated)
            {
                cachedHandle = Handle;

            }
            else
            {
                HandleCreated += (s, e) =>
                {
                    cachedHandle = Handle;
                };
            }

            // Only for apps linked to an RsInstance: TryAutoToggle(true) runs first and
            // TryToggleDPI follows once it finishes, whatever its outcome, since ContinueWith has
            // no condition.
            if (appConfig != null && linkedRs != null)
            {
                Task autotask = linkedRs.capturer.TryAutoToggle(true);
                autotask.ContinueWith(_ => linkedRs.capturer.TryToggleDPI());
            }

            // Each edit searches again from the start (findNext false); clearing the box stops
            // finding and clears the selection.
            searchTextbox.TextChanged += (s, e) =>
            {
                var text = searchTextbox.Text;
                if (text == "")
                {
                    webview.StopFinding(true);
                    return;
                }
                webview.Find(text, true, false, false);
            };
            // Enter steps to the next match and Escape closes the panel; SuppressKeyPress keeps
            // the text box from also handling the key.
            searchTextbox.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    webview.Find(searchTextbox.Text, true, false, true);//findnext
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
                if (e.KeyCode == Keys.Escape)
                {
                    HideSearch();
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
            };
            searchFindButton.Click += (s, e) =>
            {
                webview.Find(searchTextbox.Text, true, false, true);//findnext
            };
            searchCloseButton.Click += (s, e) =>
            {
                HideSearch();
            };

            // DoubleBuffered is not public on Panel, so reflection sets it on each button panel to
            // stop flicker when their background images are swapped on hover.
            typeof(Panel).InvokeMember("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty, null, backButton, new object[] { true });
            typeof(Panel).InvokeMember("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty, null, forwardButton, new object[] { true });
            typeof(Panel).InvokeMember("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty, null, reloadButton, new object[] { true });
            typeof(Panel).InvokeMember("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty, null, buttonAddApp, new object[] { true });
            typeof(Panel).InvokeMember("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty, null, favoriteButton, new object[] { true });
        }

        /// <summary>
        /// Every start and end of loading refreshes the address text and the button images.
        /// </summary>
        private void Webview_LoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            SetAddressBar();
        }

        /// <summary>
        /// Plain windows pass null, so no settings window is redrawn but pins are fixed on every RS
        /// instance.
        /// </summary>
        private void NisBrowser_Shown(object sender, EventArgs e)
        {
            FixPinned(this.appConfig);
        }



        /// <summary>
        /// For apps the choice is also stored in appConfig.showAddress.
        /// </summary>
        void setAddress(bool show)
        {
            settingsAddress.Checked = show;
            if (appConfig != null)
            {
                appConfig.showAddress = show;
            }
            SetAddressBar(show);
        }
        /// <summary>
        /// For apps only the pinned flag is stored; plain windows pin through PinToRs or unpin
        /// through WindowTracker when a pin link exists.
        /// </summary>
        void setPinned(bool pin)
        {
            settingsPinned.Checked = pin;
            if (appConfig != null)
            {
                appConfig.pinned = pin;
            }
            else
            {
                if (pin)
                {
                    this.PinToRs();
                }
                else
                {
                    if (this.pinLink != null) WindowTracker.UnpinWindow(this.pinLink);
                }
            }
        }

        /// <summary>
        /// Plain windows keep their region only on the form; apps save it to the config and mark
        /// Config.current changed.
        /// </summary>
        void NisBrowser_Resize(object sender, EventArgs e)
        {
            if (appConfig != null)
            {
                appConfig.dockRegion = dockRegion;
                Config.current.Invalidate();
            }
        }

        /// <summary>
        /// Enabled and checked states are read once when the menu is built, from the webview and
        /// config at that moment.
        /// </summary>
        void NisBrowser_BuildDragContext(object sender, MouseEventArgs e, ContextMenuStrip menu)
        {
            menu.Items.Add(new ToolStripMenuItem("Back", null, (a, b) => { webview.Back(); }) { Enabled = this.webview.CanGoBack });
            menu.Items.Add(new ToolStripMenuItem("Forward", null, (a, b) => { webview.Forward(); }) { Enabled = this.webview.CanGoForward });
            menu.Items.Add(new ToolStripMenuItem("Reload", null, (a, b) => { webview.Reload(true); }) { Enabled = !this.webview.IsLoading });

            menu.Items.Add(new ToolStripSeparator());

            // Clicking passes the inverse of the checked state; the checked value is
            // appConfig.showAddress, or for plain windows whether the bar is shown.
            menu.Items.Add(new ToolStripMenuItem("Address bar", null, (a, b) => { setAddress(!((ToolStripMenuItem)a).Checked); }) { Checked = (appConfig?.showAddress ?? addressShown) });
            // Checked shows the app's pinned flag, or for plain windows whether a pin link
            // currently exists.
            menu.Items.Add(new ToolStripMenuItem("Pin to RS", null, (a, b) => { setPinned(!((ToolStripMenuItem)a).Checked); }) { Checked = (appConfig?.pinned ?? pinLink != null) });


            menu.Items.Add(new ToolStripSeparator());

            menu.Items.Add(new ToolStripMenuItem("Dev tools", null, (a, b) => { webview.ShowDevTools(); }));
        }




        /// <summary>
        /// Visibility is read on the calling thread, then the update is posted with BeginInvoke
        /// because load and address events can arrive on other threads.
        /// </summary>
        public void SetAddressBar()
        {
            bool show = appConfig == null ? addressShown : appConfig.showAddress;
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => SetAddressBar(show)));
            }
            else
            {
                SetAddressBar(show);
            }
        }
        /// <summary>
        /// Images follow one scheme: 1 is inactive or loading, 2 is idle, and 3 is the hover image
        /// that the mouse handlers set.
        /// </summary>
        public void SetAddressBar(bool show)
        {
            if (show)
            {
                // The text is left alone while the box has focus, so a navigation update cannot
                // overwrite what the user is typing.
                if (!this.addressDisplay.Focused)
                {
                    this.addressDisplay.Text = webview.Address;
                }
                AddressBar.Visible = true;
                this.addressShown = true;

                if (webview.CanGoBack)
                {
                    backButton.BackgroundImage = Properties.Resources.backbutton2;
                }
                else
                {
                    backButton.BackgroundImage = Properties.Resources.backbutton1;
                }

                if (webview.CanGoForward)
                {
                    forwardButton.BackgroundImage = Properties.Resources.forwardbutton2;
                }
                else
                {
                    forwardButton.BackgroundImage = Properties.Resources.forwardbutton1;
                }

                if (webview.IsLoading)
                {
                    reloadButton.BackgroundImage = Properties.Resources.reloadbutton1;
                }
                else
                {
                    reloadButton.BackgroundImage = Properties.Resources.reloadbutton2;
                }
                SetFavButton(false);
            }
            else
            {
                this.AddressBar.Visible = false;
                this.addressShown = false;
            }
        }
        /// <summary>
        /// Thread-checked wrapper: off the UI thread the redraw is posted with BeginInvoke rather
        /// than run.
        /// </summary>
        public void DrawSettingsTS()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => DrawSettings()));
            }
            else
            {
                DrawSettings();
            }
        }
        /// <summary>
        /// Fills the inline settings panel and sets the window title to the app name, or a fixed
        /// default for plain windows, which get a shorter panel without permissions.
        /// </summary>
        public override void DrawSettings()
        {

            bool pinAllowed = Config.current.allowPinning && linkedRs != null;

            settingsPinned.Checked = this.appConfig == null ? pinLink!=null: appConfig.pinned;
            settingsPinned.Text = pinAllowed ? "Pin to RS" : "Pin to Rs - N/A";
            settingsPinned.ForeColor = pinAllowed ? Color.FromArgb(224, 224, 224) : Color.FromArgb(120, 120, 120);

            if (this.appConfig != null)
            {
                appNameLabel.Text = appConfig.appName;
                this.Text = appConfig.appName;
                settingsPanel.Height = sizeY(162);
                settingsGamestate.Enabled = true;
                settingsPixels.Enabled = true;
                settingsTooltips.Enabled = true;
                settingsAddress.Checked = appConfig.showAddress;
                settingsGamestate.Checked = appConfig.GetHostConfig().permissions.HasFlag(Permission.Gamestate);
                settingsPixels.Checked = appConfig.GetHostConfig().permissions.HasFlag(Permission.Pixel);
                settingsTooltips.Checked = appConfig.GetHostConfig().permissions.HasFlag(Permission.Overlay);
            }
            else
            {
                appNameLabel.Text = "Browser";
                this.Text = "Alt1 Browser";
                settingsPanel.Height = sizeY(73);

                settingsAddress.Checked = addressShown;
                settingsGamestate.Enabled = false;
                settingsPixels.Enabled = false;
                settingsTooltips.Enabled = false;

                settingsGamestate.Checked = false;
                settingsPixels.Checked = false;
                settingsTooltips.Checked = false;

            }
        }

        public override void ShowSettings()
        {
            // Falls back to the separate settings window when the window is hidden or too small
            // for the inline panel: width below sizeX(120) or height below sizeY(162).
            if (this.windowHidden || this.Width < sizeX(120) || this.Height < sizeY(162))
            {
                AppSettingsWindow.ShowSettings(appConfig);
            }
            else
            {
                base.ShowSettings();
            }
        }

        /// <summary>
        /// Needs appConfig to be set; appIdentify only calls it for app windows. The new limits are
        /// copied after UpdateConfig so they match the updated config.
        /// </summary>
        public void SetAppSettings(AppConfigImport imported)
        {
            if (imported == null)
            {
                Output.Log("SetAppSettings() without imported settings");
                return;
            }

            appConfig.UpdateConfig(imported);

            this.minWidth = appConfig.minWidth;
            this.maxWidth = appConfig.maxWidth;
            this.minHeight = appConfig.minHeight;
            this.maxHeight = appConfig.maxHeight;
        }

        /// <summary>
        /// Saves the current bounds into dockRegion relative to the linked RS window and
        /// targetScale. When pinned, the pin link's dock replaces it, so the pinned placement is
        /// what gets stored.
        /// </summary>
        public void SetConfig()
        {
            if (appConfig == null || linkedRs == null)
            {//only does that for apps
                return;
            }
            this.dockRegion.SetValue(linkedRs.hwnd, this.Bounds, targetScale);

            if (pinLink != null)
            {
                this.dockRegion = pinLink.dock;
            }

            appConfig.dockRegion = dockRegion;
            Config.current.Invalidate();
        }



        /// <summary>
        /// With an initialized browser, Chromium is asked to close and the form close is cancelled
        /// until webviewClosed is true; only then are popups closed, placement saved, the tooltip
        /// cleared and base closing run.
        /// </summary>
        public override void CloseEvent(Object sender, FormClosingEventArgs e)
        {
            if (webview.IsBrowserInitialized)
            {
                webview.GetBrowser().CloseBrowser(false);
                if (!webviewClosed)
                {
                    e.Cancel = true;
                    return;
                }
            }
            foreach (IBrowser popup in popups)
            {
                if (!popup.IsDisposed && !popup.MainFrame.Url.StartsWith("chrome-devtools://"))
                {
                    popup.CloseBrowser(false);
                }

            }

            SetConfig();
            tooltip = "";
            CursorTooltip.SetTooltip();

            base.CloseEvent(sender, e);
        }

        /// <summary>
        /// The imported config belonged to the previous page, so it is dropped before the buttons
        /// are redrawn.
        /// </summary>
        void webview_AddressChanged(object sender, AddressChangedEventArgs e)
        {
            importedConfig = null;
            SetAddressBar();
        }
        /// <summary>
        /// Three cases: while loading, the loading image and no add button; for apps, the app image
        /// and no add button; otherwise a full or empty image depending on GetBookmark, with the
        /// add button shown only when importedConfig is set.
        /// </summary>
        void SetFavButton(bool hover)
        {
            if (webview.IsLoading)
            {
                favoriteButton.BackgroundImage = Properties.Resources.favoritebutton1;
                buttonAddApp.Visible = false;
            }
            else if (appConfig != null)
            {
                if (hover)
                {
                    favoriteButton.BackgroundImage = Properties.Resources.favoriteappbutton3;
                }
                else
                {
                    favoriteButton.BackgroundImage = Properties.Resources.favoriteappbutton2;
                }

                buttonAddApp.Visible = false;
            }
            else
            {
                if (GetBookmark() == null)
                {
                    if (hover)
                    {
                        favoriteButton.BackgroundImage = Properties.Resources.favoritebutton3;
                    }
                    else
                    {
                        favoriteButton.BackgroundImage = Properties.Resources.favoritebutton2;
                    }
                }
                else
                {
                    if (hover)
                    {
                        favoriteButton.BackgroundImage = Properties.Resources.favoritefullbutton3;
                    }
                    else
                    {
                        favoriteButton.BackgroundImage = Properties.Resources.favoritefullbutton2;
                    }
                }

                if (importedConfig == null)
                {
                    buttonAddApp.Visible = false;
                }
                else
                {
                    buttonAddApp.Visible = true;
                }
            }
        }
        /// <summary>
        /// Stores the config found on the page and its uri. App windows also update their config,
        /// and when the uri passes Lib.IsHttp the app's https setting follows the uri scheme.
        /// </summary>
        public void appIdentify(AppConfigImport import, Uri uri)
        {
            importedConfig = import;
            importedConfigUrl = uri;
            if (appConfig != null)
            {
                SetAppSettings(import);

                if (Lib.IsHttp(uri))
                {
                    appConfig.ToggleHttps(uri.Scheme == "https");
                }
            }
            SetFavButton(false);
        }

        /// <summary>
        /// Exact string match of webview.Address against non-app bookmarks; returns null when none
        /// matches.
        /// </summary>
        public AppConfig GetBookmark()
        {
            return Config.current.bookmarks.Find(q => !q.isApp && q.bookmarkUrl == webview.Address);
        }
        /// <summary>
        /// Apps and already bookmarked pages open their settings; otherwise a new pinned bookmark
        /// with the address bar shown is added for the current address and its settings are opened.
        /// </summary>
        public void SetBookmark()
        {
            if (appConfig != null && appConfig.isApp)
            {
                AppSettingsWindow.ShowSettings(appConfig);
                return;
            }

            var bookmark = GetBookmark();
            if (bookmark != null)
            {
                AppSettingsWindow.ShowSettings(bookmark);
                return;
            }

            if (!Lib.ValidateConfigUrl(webview.Address))
            {
                Output.Log("Tried to bookmark invalid url");
                return;
            }
            var nb = new AppConfig();
            nb.pinned = true;
            nb.showAddress = true;
            nb.isApp = false;
            nb.appName = "New bookmark";
            nb.bookmarkUrl = webview.Address;
            Config.current.AddBookmark(nb);
            AppSettingsWindow.ShowSettings(nb);
        }



        /// <summary>
        /// Only the main frame counts; loads in sub frames keep the tooltip.
        /// </summary>
        void webview_FrameLoadStart(object sender, FrameLoadStartEventArgs args)
        {
            if (args.Frame.IsMain)
            {
                ClearBinds();
            }
        }
        void webview_FrameLoadEnd(object sender, FrameLoadEndEventArgs args)
        {
            if (args.Frame.IsMain)
            {
                // Any exception from parsing the url or from GetConfigHost leaves host as "".
                try
                {
                    host = Lib.GetConfigHost(new Uri(args.Url));
                }
                catch
                {
                    host = "";
                }
            }
        }

        void webview_LoadError(object sender, LoadErrorEventArgs e)
        {
            if (e.ErrorCode == CefErrorCode.Aborted) return;
            string result = Resources.errorPage.Replace("[[url]]", System.Net.WebUtility.HtmlEncode(e.FailedUrl)).Replace("[[errorcode]]", System.Net.WebUtility.HtmlEncode(e.ErrorCode.ToString())).Replace("[[errortext]]", System.Net.WebUtility.HtmlEncode(e.ErrorText));
            e.Frame.LoadHtml(result);
        }

        void webview_HandleCreated(object sender, EventArgs e)
        {
            // The zoom is applied again once the webview has a window handle.
            ZoomWebview();
        }

        public void ClearBinds()
        {
            tooltip = "";
            CursorTooltip.SetTooltip();
        }

        /// <summary>
        /// Default when no region exists: Left and Top of 8 with dock sides Left and Bottom; plain
        /// windows get 400 by 500 passed through sizeX and sizeY, apps use their default size as
        /// given.
        /// </summary>
        public override void _ApplyDockRegion()
        {
            if (dockRegion == null)
            {
                dockRegion = new DockedRegion();
                dockRegion.Left = 8;
                dockRegion.Top = 8;
                dockRegion.dock = DockSides.Left | DockSides.Bottom;
                if (appConfig == null)
                {
                    dockRegion.Width = sizeX(400);
                    dockRegion.Height = sizeY(500);
                }
                else
                {
                    dockRegion.Width = appConfig.defaultWidth;
                    dockRegion.Height = appConfig.defaultHeight;
                }
            }

            base._ApplyDockRegion();
        }

        /// <summary>
        /// Redraws permissions and, if given, that config's settings, then posts rs.FixPinned to
        /// each matching instance's own dispatcher, or all instances when inst is null. BeginInvoke
        /// means the fixes run later on those threads, not before this returns.
        /// </summary>
        public static void FixPinned(AppConfig targetConfig = null, RsInstance inst = null)
        {
            Program.context.DrawPermissions();
            if (targetConfig != null)
            {
                AppSettingsWindow.DrawSettings(targetConfig);
            }
            foreach (var rs in RsInstance.instances.Values)
            {
                if (inst == null || rs == inst)
                {
                    rs.dispatcher.BeginInvoke(new Action<AppConfig>(rs.FixPinned), targetConfig);
                }
            }
        }
        public override void SetSkin(string skinid)
        {
            base.SetSkin(skinid);

            Console.WriteLine($"setskin browser: {cScale.Width.ToString()}, {cScale.Height.ToString()}");

            // The address bar height is the skin image height passed through sizeY.
            AddressBar.Height = sizeY(currentSkin.imgs["addressBack"].Height);
            AddressBar.BackgroundImage = currentSkin.imgs["addressBack"];
            var acol = Lib.ParseColString(currentSkin.config.fontColor);
            this.settingsPinned.ForeColor = acol;
            this.settingsPixels.ForeColor = acol;
            this.settingsAddress.ForeColor = acol;
            this.settingsTooltips.ForeColor = acol;
            this.settingsGamestate.ForeColor = acol;
            addressDisplay.ForeColor = acol;
            searchTextbox.ForeColor = acol;
            var scol = Lib.ParseColString(currentSkin.config.addressBackColor);
            addressDisplay.BackColor = scol;
            searchTextbox.BackColor = scol;

            searchPanel.BackgroundImage = currentSkin.imgs["background"];
            // Both growth steps use the old border sizes, so they must run before the borders are
            // resized. Example: borderBottom scaled to 6 with searchBorderB 4 high adds 2 to the
            // search panel and right border heights, and searchBorderB then becomes 6.
            searchPanel.Height += sizeY(currentSkin.config.borderBottom) - searchBorderB.Height;
            searchBorderR.Height += sizeY(currentSkin.config.borderBottom) - searchBorderB.Height;
            searchPanel.Width += sizeX(currentSkin.config.borderRight) - searchBorderR.Width;
            searchBorderB.Width += sizeX(currentSkin.config.borderRight) - searchBorderR.Width;

            searchBorderR.Width = sizeX(currentSkin.config.borderRight);
            searchBorderR.BackgroundImage = currentSkin.imgs["borderR"];

            searchBorderB.Height = sizeY(currentSkin.config.borderBottom);
            searchBorderB.BackgroundImage = currentSkin.imgs["borderB"];

            searchBorderBR.Width = sizeX(currentSkin.config.borderRight);
            searchBorderBR.Height = sizeY(currentSkin.config.borderBottom);
            searchBorderBR.BackgroundImage = currentSkin.imgs["borderBR"];
        }

        /// <summary>
        /// Clearing the text raises TextChanged when it held text, which stops any earlier find
        /// before the panel appears.
        /// </summary>
        public void ShowSearch()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(() => ShowSearch()));
                return;
            }
            searchTextbox.Text = "";
            searchPanel.Visible = true;
            searchTextbox.Focus();
        }
        /// <summary>
        /// Stops finding with the highlight cleared and returns keyboard focus to the page.
        /// </summary>
        public void HideSearch()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(() => HideSearch()));
                return;
            }
            searchPanel.Visible = false;
            webview.StopFinding(true);
            webview.Focus();
        }




        /// <summary>
        /// nativeEvents is granted to every window; any other permission needs an app config and is
        /// decided by it.
        /// </summary>
        public bool CheckPermission(Permission type)
        {
            if (type == Permission.nativeEvents) return true;
            if (appConfig == null) return false;
            return appConfig.CheckPermission(type);
        }

        /// <summary>
        /// The page zoom is applied again whenever the form is rescaled.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            ZoomWebview();
        }

        /// <summary>
        /// Zoom is the mean of the two scale factors: cScale of 1.25 by 1.5 gives 1.375. The null
        /// check matters because ScaleControl can call this before the constructor assigns webview.
        /// </summary>
        public void ZoomWebview()
        {
            if (webview != null)
            {
                webview.SetScale((cScale.Width / 2.0f + cScale.Height / 2.0f));
            }
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x0319)
            {
                // For this message, bits 16 to 23 of LParam give an id: 1 goes back and 2 goes
                // forward, both without passing the message on; any other id goes to the base
                // handler.
                int id = (((int)m.LParam) >> 16) & 0xFF;
                if (id == 1)
                {
                    webview.Back();
                    return;
                }
                else if (id == 2)
                {
                    webview.Forward();
                    return;
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// After the base pin, if a pin link exists the page gets JsEventRsLinked now and
        /// JsEventRsUnLinked when the link raises PinClose.
        /// </summary>
        public override void PinToRs()
        {
            base.PinToRs();
            if (pinLink != null)
            {
                pinLink.PinClose += () =>
                {
                    JsEventForwarder.DoEvent(new JsEventRsUnLinked());
                };
                JsEventForwarder.DoEvent(new JsEventRsLinked());
            }
        }

        /// <summary>
        /// components holds the tooltip, so it is disposed here along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the address bar and search panel, both hidden at first. The search panel gets
        /// child index 0 in contentPanel, so the webview added later sits behind it and the panel
        /// overlays the page.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NisBrowser));
            this.AddressBar = new StrechPanel();
            this.favoriteButton = new System.Windows.Forms.Panel();
            this.buttonAddApp = new System.Windows.Forms.Panel();
            this.backButton = new System.Windows.Forms.Panel();
            this.forwardButton = new System.Windows.Forms.Panel();
            this.reloadButton = new System.Windows.Forms.Panel();
            this.addressDisplay = new System.Windows.Forms.TextBox();
            this.settingsAddress = new System.Windows.Forms.CheckBox();
            this.settingsTooltips = new System.Windows.Forms.CheckBox();
            this.settingsPixels = new System.Windows.Forms.CheckBox();
            this.settingsGamestate = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.appNameLabel = new System.Windows.Forms.Label();
            this.settingsPinned = new System.Windows.Forms.CheckBox();
            this.helpIcon1 = new Velrorel.Alt1.HelpIcon();
            this.toolTip1 = new System.Windows.Forms.ToolTip(components);
            this.searchPanel = new System.Windows.Forms.Panel();
            this.searchCloseButton = new System.Windows.Forms.Button();
            this.searchFindButton = new System.Windows.Forms.Button();
            this.searchTextbox = new System.Windows.Forms.TextBox();
            this.searchBorderR = new StrechPanel();
            this.searchBorderB = new StrechPanel();
            this.searchBorderBR = new System.Windows.Forms.Panel();
            this.settingsPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.AddressBar.SuspendLayout();
            this.searchPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // settingsPanel
            // 
            this.settingsPanel.Controls.Add(this.helpIcon1);
            this.settingsPanel.Controls.Add(this.settingsPinned);
            this.settingsPanel.Controls.Add(this.settingsAddress);
            this.settingsPanel.Controls.Add(this.settingsTooltips);
            this.settingsPanel.Controls.Add(this.settingsPixels);
            this.settingsPanel.Controls.Add(this.settingsGamestate);
            this.settingsPanel.Controls.Add(this.appNameLabel);
            this.settingsPanel.Controls.Add(this.label1);
            this.settingsPanel.Location = new System.Drawing.Point(376, 0);
            this.settingsPanel.Margin = new System.Windows.Forms.Padding(5);
            this.settingsPanel.Size = new System.Drawing.Size(118, 162);
            this.settingsPanel.Controls.SetChildIndex(this.label1, 0);
            this.settingsPanel.Controls.SetChildIndex(this.appNameLabel, 0);
            this.settingsPanel.Controls.SetChildIndex(this.settingsGamestate, 0);
            this.settingsPanel.Controls.SetChildIndex(this.settingsPixels, 0);
            this.settingsPanel.Controls.SetChildIndex(this.settingsTooltips, 0);
            this.settingsPanel.Controls.SetChildIndex(this.settingsAddress, 0);
            this.settingsPanel.Controls.SetChildIndex(this.settingsPinned, 0);
            this.settingsPanel.Controls.SetChildIndex(this.helpIcon1, 0);
            this.settingsPanel.Controls.SetChildIndex(this.settingBorderL, 0);
            this.settingsPanel.Controls.SetChildIndex(this.settingBorderB, 0);
            this.settingsPanel.Controls.SetChildIndex(this.settingBorderBL, 0);
            this.settingBorderBL.Location = new System.Drawing.Point(0, 158);
            this.settingBorderBL.Margin = new System.Windows.Forms.Padding(5);
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.searchPanel);
            this.contentPanel.Location = new System.Drawing.Point(4, 64);
            this.contentPanel.Margin = new System.Windows.Forms.Padding(5);
            this.contentPanel.Size = new System.Drawing.Size(492, 432);
            this.contentPanel.Controls.SetChildIndex(this.settingsPanel, 0);
            this.contentPanel.Controls.SetChildIndex(this.searchPanel, 0);
            // 
            // settingBorderB
            // 
            this.settingBorderB.Location = new System.Drawing.Point(4, 158);
            this.settingBorderB.Margin = new System.Windows.Forms.Padding(5);
            // 
            // settingBorderL
            // 
            this.settingBorderL.Margin = new System.Windows.Forms.Padding(5);
            this.settingBorderL.Size = new System.Drawing.Size(4, 158);
            // 
            // AddressBar
            // 
            this.AddressBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(23)))), ((int)(((byte)(38)))), ((int)(((byte)(47)))));
            this.AddressBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.AddressBar.Controls.Add(this.favoriteButton);
            this.AddressBar.Controls.Add(this.buttonAddApp);
            this.AddressBar.Controls.Add(this.backButton);
            this.AddressBar.Controls.Add(this.forwardButton);
            this.AddressBar.Controls.Add(this.reloadButton);
            this.AddressBar.Controls.Add(this.addressDisplay);
            this.AddressBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.AddressBar.Location = new System.Drawing.Point(4, 34);
            this.AddressBar.Margin = new System.Windows.Forms.Padding(4);
            this.AddressBar.Name = "AddressBar";
            this.AddressBar.Size = new System.Drawing.Size(492, 30);
            this.AddressBar.TabIndex = 0;
            this.AddressBar.vertical = false;
            this.AddressBar.Visible = false;
            // 
            // favoriteButton
            // 
            this.favoriteButton.BackColor = System.Drawing.Color.Transparent;
            this.favoriteButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.favoriteButton.Cursor = System.Windows.Forms.Cursors.Default;
            this.favoriteButton.Location = new System.Drawing.Point(4, 6);
            this.favoriteButton.Margin = new System.Windows.Forms.Padding(4);
            this.favoriteButton.Name = "favoriteButton";
            this.favoriteButton.Size = new System.Drawing.Size(16, 16);
            this.favoriteButton.TabIndex = 3;
            // 
            // buttonAddApp
            // 
            this.buttonAddApp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddApp.BackColor = System.Drawing.Color.Transparent;
            this.buttonAddApp.BackgroundImage = global::Velrorel.Alt1.Properties.Resources.addapp;
            this.buttonAddApp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonAddApp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonAddApp.Location = new System.Drawing.Point(388, 2);
            this.buttonAddApp.Margin = new System.Windows.Forms.Padding(4);
            this.buttonAddApp.Name = "buttonAddApp";
            this.buttonAddApp.Size = new System.Drawing.Size(104, 22);
            this.buttonAddApp.TabIndex = 0;
            this.buttonAddApp.Visible = false;
            // 
            // backButton
            // 
            this.backButton.BackColor = System.Drawing.Color.Transparent;
            this.backButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.backButton.Location = new System.Drawing.Point(28, 6);
            this.backButton.Margin = new System.Windows.Forms.Padding(4);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(16, 16);
            this.backButton.TabIndex = 0;
            // 
            // forwardButton
            // 
            this.forwardButton.BackColor = System.Drawing.Color.Transparent;
            this.forwardButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.forwardButton.Location = new System.Drawing.Point(52, 6);
            this.forwardButton.Margin = new System.Windows.Forms.Padding(4);
            this.forwardButton.Name = "forwardButton";
            this.forwardButton.Size = new System.Drawing.Size(16, 16);
            this.forwardButton.TabIndex = 2;
            // 
            // reloadButton
            // 
            this.reloadButton.BackColor = System.Drawing.Color.Transparent;
            this.reloadButton.BackgroundImage = global::Velrorel.Alt1.Properties.Resources.reloadbutton1;
            this.reloadButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.reloadButton.Location = new System.Drawing.Point(76, 6);
            this.reloadButton.Margin = new System.Windows.Forms.Padding(4);
            this.reloadButton.Name = "reloadButton";
            this.reloadButton.Size = new System.Drawing.Size(16, 16);
            this.reloadButton.TabIndex = 0;
            // 
            // addressDisplay
            // 
            this.addressDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.addressDisplay.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.addressDisplay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.addressDisplay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addressDisplay.ForeColor = System.Drawing.Color.White;
            this.addressDisplay.Location = new System.Drawing.Point(100, 3);
            this.addressDisplay.Name = "addressDisplay";
            this.addressDisplay.Size = new System.Drawing.Size(389, 20);
            this.addressDisplay.TabIndex = 1;
            this.addressDisplay.Text = "velrorel.org";
            this.addressDisplay.WordWrap = false;
            // 
            // settingsAddress
            // 
            this.settingsAddress.AutoSize = true;
            this.settingsAddress.BackColor = System.Drawing.Color.Transparent;
            this.settingsAddress.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.settingsAddress.Location = new System.Drawing.Point(13, 23);
            this.settingsAddress.Margin = new System.Windows.Forms.Padding(4);
            this.settingsAddress.Name = "settingsAddress";
            this.settingsAddress.Size = new System.Drawing.Size(82, 17);
            this.settingsAddress.TabIndex = 8;
            this.settingsAddress.Text = "Address bar";
            this.settingsAddress.UseVisualStyleBackColor = false;
            // 
            // settingsTooltips
            // 
            this.settingsTooltips.AutoSize = true;
            this.settingsTooltips.BackColor = System.Drawing.Color.Transparent;
            this.settingsTooltips.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.settingsTooltips.Location = new System.Drawing.Point(13, 134);
            this.settingsTooltips.Margin = new System.Windows.Forms.Padding(4);
            this.settingsTooltips.Name = "settingsTooltips";
            this.settingsTooltips.Size = new System.Drawing.Size(90, 17);
            this.settingsTooltips.TabIndex = 6;
            this.settingsTooltips.Text = "Show overlay";
            this.settingsTooltips.UseVisualStyleBackColor = false;
            // 
            // settingsPixels
            // 
            this.settingsPixels.AutoSize = true;
            this.settingsPixels.BackColor = System.Drawing.Color.Transparent;
            this.settingsPixels.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.settingsPixels.Location = new System.Drawing.Point(13, 86);
            this.settingsPixels.Margin = new System.Windows.Forms.Padding(4);
            this.settingsPixels.Name = "settingsPixels";
            this.settingsPixels.Size = new System.Drawing.Size(84, 17);
            this.settingsPixels.TabIndex = 5;
            this.settingsPixels.Text = "View screen";
            this.settingsPixels.UseVisualStyleBackColor = false;
            // 
            // settingsGamestate
            // 
            this.settingsGamestate.AutoSize = true;
            this.settingsGamestate.BackColor = System.Drawing.Color.Transparent;
            this.settingsGamestate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.settingsGamestate.Location = new System.Drawing.Point(13, 109);
            this.settingsGamestate.Margin = new System.Windows.Forms.Padding(4);
            this.settingsGamestate.Name = "settingsGamestate";
            this.settingsGamestate.Size = new System.Drawing.Size(98, 17);
            this.settingsGamestate.TabIndex = 4;
            this.settingsGamestate.Text = "Get game state";
            this.settingsGamestate.UseVisualStyleBackColor = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.label1.Location = new System.Drawing.Point(13, 69);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Permissions";
            // 
            // appNameLabel
            // 
            this.appNameLabel.AutoSize = true;
            this.appNameLabel.BackColor = System.Drawing.Color.Transparent;
            this.appNameLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.appNameLabel.Location = new System.Drawing.Point(13, 6);
            this.appNameLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.appNameLabel.Name = "appNameLabel";
            this.appNameLabel.Size = new System.Drawing.Size(99, 13);
            this.appNameLabel.TabIndex = 0;
            this.appNameLabel.Text = "AppName - Domain";
            // 
            // settingsPinned
            // 
            this.settingsPinned.AutoSize = true;
            this.settingsPinned.BackColor = System.Drawing.Color.Transparent;
            this.settingsPinned.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.settingsPinned.Location = new System.Drawing.Point(13, 48);
            this.settingsPinned.Margin = new System.Windows.Forms.Padding(4);
            this.settingsPinned.Name = "settingsPinned";
            this.settingsPinned.Size = new System.Drawing.Size(71, 17);
            this.settingsPinned.TabIndex = 10;
            this.settingsPinned.Text = "Pin to RS";
            this.settingsPinned.UseVisualStyleBackColor = false;
            // 
            // helpIcon1
            // 
            this.helpIcon1.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon1.BackgroundImage")));
            this.helpIcon1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon1.hoverText = "";
            this.helpIcon1.hoverTitle = null;
            this.helpIcon1.hoverWidth = 200;
            this.helpIcon1.Location = new System.Drawing.Point(95, 69);
            this.helpIcon1.Margin = new System.Windows.Forms.Padding(4);
            this.helpIcon1.Name = "helpIcon1";
            this.helpIcon1.Size = new System.Drawing.Size(16, 16);
            this.helpIcon1.TabIndex = 11;
            this.toolTip1.SetToolTip(this.helpIcon1, resources.GetString("helpIcon1.ToolTip"));
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 32000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ReshowDelay = 100;
            this.toolTip1.ShowAlways = true;
            // 
            // searchPanel
            // 
            this.searchPanel.Controls.Add(this.searchCloseButton);
            this.searchPanel.Controls.Add(this.searchFindButton);
            this.searchPanel.Controls.Add(this.searchTextbox);
            this.searchPanel.Controls.Add(this.searchBorderR);
            this.searchPanel.Controls.Add(this.searchBorderB);
            this.searchPanel.Controls.Add(this.searchBorderBR);
            this.searchPanel.Location = new System.Drawing.Point(0, 0);
            this.searchPanel.Margin = new System.Windows.Forms.Padding(4);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.Size = new System.Drawing.Size(200, 32);
            this.searchPanel.TabIndex = 2;
            this.searchPanel.Visible = false;
            // 
            // searchCloseButton
            // 
            this.searchCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.searchCloseButton.Location = new System.Drawing.Point(170, 3);
            this.searchCloseButton.Margin = new System.Windows.Forms.Padding(4);
            this.searchCloseButton.Name = "searchCloseButton";
            this.searchCloseButton.Size = new System.Drawing.Size(22, 22);
            this.searchCloseButton.TabIndex = 2;
            this.searchCloseButton.Text = "X";
            this.searchCloseButton.UseVisualStyleBackColor = true;
            // 
            // searchFindButton
            // 
            this.searchFindButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.searchFindButton.Location = new System.Drawing.Point(126, 3);
            this.searchFindButton.Margin = new System.Windows.Forms.Padding(4);
            this.searchFindButton.Name = "searchFindButton";
            this.searchFindButton.Size = new System.Drawing.Size(40, 22);
            this.searchFindButton.TabIndex = 1;
            this.searchFindButton.Text = "Find";
            this.searchFindButton.UseVisualStyleBackColor = true;
            // 
            // searchTextbox
            // 
            this.searchTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.searchTextbox.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.searchTextbox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.searchTextbox.ForeColor = System.Drawing.Color.White;
            this.searchTextbox.Location = new System.Drawing.Point(4, 4);
            this.searchTextbox.Margin = new System.Windows.Forms.Padding(4);
            this.searchTextbox.Name = "searchTextbox";
            this.searchTextbox.Size = new System.Drawing.Size(118, 20);
            this.searchTextbox.TabIndex = 0;
            // 
            // searchBorderR
            // 
            this.searchBorderR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.searchBorderR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(58)))), ((int)(((byte)(67)))));
            this.searchBorderR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.searchBorderR.Location = new System.Drawing.Point(196, 0);
            this.searchBorderR.Margin = new System.Windows.Forms.Padding(4);
            this.searchBorderR.Name = "searchBorderR";
            this.searchBorderR.Size = new System.Drawing.Size(4, 28);
            this.searchBorderR.TabIndex = 3;
            this.searchBorderR.vertical = true;
            // 
            // searchBorderB
            // 
            this.searchBorderB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.searchBorderB.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(58)))), ((int)(((byte)(67)))));
            this.searchBorderB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.searchBorderB.Location = new System.Drawing.Point(0, 27);
            this.searchBorderB.Margin = new System.Windows.Forms.Padding(4);
            this.searchBorderB.Name = "searchBorderB";
            this.searchBorderB.Size = new System.Drawing.Size(196, 4);
            this.searchBorderB.TabIndex = 3;
            this.searchBorderB.vertical = false;
            // 
            // searchBorderBR
            // 
            this.searchBorderBR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.searchBorderBR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(58)))), ((int)(((byte)(67)))));
            this.searchBorderBR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.searchBorderBR.Location = new System.Drawing.Point(196, 28);
            this.searchBorderBR.Margin = new System.Windows.Forms.Padding(4);
            this.searchBorderBR.Name = "searchBorderBR";
            this.searchBorderBR.Size = new System.Drawing.Size(4, 4);
            this.searchBorderBR.TabIndex = 4;
            // 
            // NisBrowser
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(500, 500);
            this.Controls.Add(this.AddressBar);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "NisBrowser";
            this.Text = "NisBrowser";
            this.Controls.SetChildIndex(this.AddressBar, 0);
            this.Controls.SetChildIndex(this.contentPanel, 0);
            this.Controls.SetChildIndex(this.borderDrag, 0);
            this.Controls.SetChildIndex(this.buttonSettings, 0);
            this.Controls.SetChildIndex(this.buttonMinimize, 0);
            this.Controls.SetChildIndex(this.buttonExit, 0);
            this.settingsPanel.ResumeLayout(false);
            this.settingsPanel.PerformLayout();
            this.contentPanel.ResumeLayout(false);
            this.AddressBar.ResumeLayout(false);
            this.AddressBar.PerformLayout();
            this.searchPanel.ResumeLayout(false);
            this.searchPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }


}
