using CefSharp;
using CefSharp.Internals;
using CefSharp.WinForms.Host;
using Newtonsoft.Json;
using Velrorel.Alt1.BoundObject;
using Velrorel.Alt1.customControls;
using Velrorel.Alt1.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Automation;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
	public class NisBrowser : NisWindow, IAlt1BrowserWindow
	{
		public AppConfig appConfig;
		public bool isSecond; //true if app is already open


		public string url;
		public string host;
		public bool addressShown;
		public Alt1BoundObject boundObject;
		public Alt1Browser webview;
		public bool webviewClosed;


		public AppConfigImport importedConfig;
		public AppOpeningInfo openInfo;

		private System.ComponentModel.IContainer components;



		public static bool TryOpenAppFromUrl(string url) // for: appoverview buttons, alt1pixel url request, newtab, launcher?
        {
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
			{
				Output.Log("invalid openapp url");
				return false;
			}
			AppConfig appconfig = AppConfig.GetAppconfig(uri); //app is either installed or pinned. remote apps will be checked on launch instead
			if (appconfig == null)
			{
				Output.Log("openapp app config not found in app list");
				return false;
			}

			Lib.Forget(OpenApp(appconfig, new AppOpeningInfo(AppOpenMethod.other), RsInstance.Default));

			return true;
		}

		public static async Task<NisBrowser> OpenApp(AppConfig appconfig, RsInstance linkedrs)
		{
			return await OpenApp(appconfig, new AppOpeningInfo(AppOpenMethod.systray), linkedrs);
		}
		public static async Task<NisBrowser> OpenApp(AppConfig appConfig, AppOpeningInfo openinfo, RsInstance linkedrs)
		{

			if (appConfig.needsInit)
			{
				if (!await appConfig.TryInitAsync())
				{
					Output.Log("failed to init app " + appConfig.appUrl);
					return null;
				}
			}
			return OpenApp(appConfig.absoluteUrl, appConfig, openinfo, linkedrs);
		}

		public static NisBrowser OpenApp(string url, AppConfig appConfig, AppOpeningInfo openinfo, RsInstance linkedrs)
		{
			return Create(url, appConfig, openinfo, linkedrs);
		}

		public static NisBrowser OpenBrowser(string url)
		{
			return Create(url, null, null, null);
		}
		private static NisBrowser Create(string url, AppConfig appConfig, AppOpeningInfo openinfo, RsInstance rsinstance)
		{
			if (appConfig!=null&&appConfig.needsInit)
			{
				Output.Log("Tried to open uninitialized app.");
				return null;
			}

			if (!Lib.ValidateConfigUrl(url))
			{
				Output.Log("Tried to open browser using an invalid url");
				return null;
			}

			Func<NisBrowser> createWindow = () => { if (rsinstance?.closed == true) { return null; } return new NisBrowser(url, appConfig, openinfo, rsinstance); };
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
				}) { Name = "appthread" + (appConfig != null ? appConfig.appName : "browser"), IsBackground = false }; //with a foreground thread the alt1 process stays working if rs gets closed and people might start rs again later
				thread.SetApartmentState(ApartmentState.STA);
				thread.Start();
				wait.WaitOne();
				wait.Close();
			}
			else
			{
				var dispatcher = rsinstance != null ? rsinstance.dispatcher : Program.dispatcher;
				if (dispatcher.Thread.ManagedThreadId != Thread.CurrentThread.ManagedThreadId)
				{
					window = dispatcher.Invoke(() =>
					{
						var browser = createWindow();
						if (browser != null)
							browser.Show();
						return browser;
					});
				}
				else
				{
					window = createWindow();
					if (window != null)
						window.Show();
				}
			}

			return window;
		}
		public string tooltip = "";
		public string overlayGroupName = "";
		public List<string> overlayGroupsFrozen = new List<string>();
		public Dictionary<string, int> overlayGroupZindex = new Dictionary<string, int>();
		public IntPtr cachedHandle = IntPtr.Zero;
		public List<IBrowser> popups = new List<IBrowser>();
		public Dictionary<string,OCR.AAFontImport> ocrFonts= new Dictionary<string, OCR.AAFontImport>();

		NisBrowser(string iurl, AppConfig iappConfig, AppOpeningInfo iopeninfo, RsInstance rsinstance):base(rsinstance)
		{

			InitializeComponent();

			if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
				return;

			SetLook(Config.current.skinId, Config.current.defaultLayout);

			openInfo = iopeninfo;
			host = new Uri(iurl).Host;
			url = iurl;

			if (iappConfig != null)
			{
				isSecond = false;
				foreach (var b in Program.context.allAppWindows)
					if (b.appConfig == iappConfig)
					{
						isSecond = true;
						break;
					}
				if (iappConfig.isApp)
					appConfig = iappConfig;
				else
					addressShown = iappConfig.showAddress;
			}
			else
				addressShown = true;
			if (appConfig != null)
			{
				if (openInfo.openMethod == AppOpenMethod.systray) //only count usage if opened from systray, not on auto open
					Config.current.UpdateAppUsage(appConfig);
				if (!isSecond&&appConfig.dockRegion != null)
					dockRegion = appConfig.dockRegion;
				else
				{
					dockRegion = new DockedRegion();
					dockRegion.Width = appConfig.defaultWidth;
					dockRegion.Height = appConfig.defaultHeight;
				}
				maxWidth = appConfig.maxWidth;
				minWidth = appConfig.minWidth;
				maxHeight = appConfig.maxHeight;
				minHeight = appConfig.minHeight;
			}

			webview = new Alt1Browser(url);

			boundObject = new Alt1BoundObject(appConfig, this);


			webview.JavascriptObjectRepository.Register("alt1", boundObject, false);

			ZoomWebview();

			webview.Width = contentPanel.Width;
			webview.Height = contentPanel.Height;

			contentPanel.Controls.Add(webview);
			webview.Dock = System.Windows.Forms.DockStyle.Fill;

			Action poke = () => { contentPanel.Width += 1; };
			webview.IsBrowserInitializedChanged += (object o, EventArgs e) => this.BeginInvoke(poke); //force render on startup. fixes some apps not loading properly without resizing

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
			addressDisplay.KeyPress += (object sender, KeyPressEventArgs e) =>
			{
				if (e.KeyChar == 13)
				{
					webview.Load(addressDisplay.Text);
					e.Handled = true;
				}
			};
			favoriteButton.Click += (object sender, EventArgs e) => SetBookmark();
			forwardButton.Click += (object sender, EventArgs e) => webview.Forward();
			backButton.Click += (object sender, EventArgs e) => webview.Back();
			reloadButton.Click += (object sender, EventArgs e) => webview.Reload(true);
			buttonAddApp.Click += (object sender, EventArgs e) =>
			{
				AppAddWindow.Create(new Uri(webview.Address), importedConfig, this);
			};
			forwardButton.MouseEnter += delegate (object sender, EventArgs e) { if (webview.CanGoForward) { forwardButton.BackgroundImage = Resources.forwardbutton3; } };
			forwardButton.MouseLeave += delegate (object sender, EventArgs e) { if (webview.CanGoForward) { forwardButton.BackgroundImage = Resources.forwardbutton2; } };
			backButton.MouseEnter += delegate (object sender, EventArgs e) { if (webview.CanGoBack) { backButton.BackgroundImage = Resources.backbutton3; } };
			backButton.MouseLeave += delegate (object sender, EventArgs e) { if (webview.CanGoBack) { backButton.BackgroundImage = Resources.backbutton2; } };
			reloadButton.MouseEnter += delegate (object sender, EventArgs e) { if (!webview.IsLoading) { reloadButton.BackgroundImage = Resources.reloadbutton3; } };
			reloadButton.MouseLeave += delegate (object sender, EventArgs e) { if (!webview.IsLoading) { reloadButton.BackgroundImage = Resources.reloadbutton2; } };
			buttonAddApp.MouseEnter += delegate (object sender, EventArgs e) { buttonAddApp.BackgroundImage = Resources.addapphover; };
			buttonAddApp.MouseLeave += delegate (object sender, EventArgs e) { buttonAddApp.BackgroundImage = Resources.addapp; };
			favoriteButton.MouseEnter += delegate (object sender, EventArgs e) { SetFavButton(true); };
			favoriteButton.MouseLeave += delegate (object sender, EventArgs e) { SetFavButton(false); };
			SettingsClick += (object sender, MouseEventArgs e) => //right clicking settings opens dev tools
			{
				if (e.Button == MouseButtons.Right)
					webview.ShowDevTools();
			};
			BuildDragContext += NisBrowser_BuildDragContext;
			this.Resize += NisBrowser_Resize; //for saving position on app
			this.Move += NisBrowser_Resize;// ^
			this.Shown += NisBrowser_Shown;

			if (this.IsHandleCreated)
			{
				cachedHandle = this.Handle;
			}
			else
			{
				this.HandleCreated += (s, e) => { cachedHandle = this.Handle; };
			}
			

			if (appConfig != null && linkedRs != null)
			{
				linkedRs.capturer.TryAutoToggle(true).ContinueWith(t => { linkedRs.capturer.TryToggleDPI(); });
			}

			searchTextbox.TextChanged+=(s,e)=>
			{
				string txt = searchTextbox.Text;
				if (txt == "")
					webview.StopFinding(true);
				else
					webview.Find(txt, true, false, false);
			};
			searchTextbox.KeyDown+=(s, e) =>
			{
				if (e.KeyCode==Keys.Return)
				{
					webview.Find(searchTextbox.Text, true, false, true);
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
			searchFindButton.Click+=(s, e) => webview.Find(searchTextbox.Text, true, false, true);
			searchCloseButton.Click+=(s, e) => HideSearch();

			typeof(Panel).InvokeMember("DoubleBuffered", BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic, null, backButton, new object[] { true });
			typeof(Panel).InvokeMember("DoubleBuffered", BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic, null, forwardButton, new object[] { true });
			typeof(Panel).InvokeMember("DoubleBuffered", BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic, null, reloadButton, new object[] { true });
			typeof(Panel).InvokeMember("DoubleBuffered", BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic, null, buttonAddApp, new object[] { true });
			typeof(Panel).InvokeMember("DoubleBuffered", BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic, null, favoriteButton, new object[] { true });
		}

		private void Webview_LoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
		{
			SetAddressBar();
		}

		private void NisBrowser_Shown(object sender, EventArgs e)
		{
			FixPinned(appConfig);
		}
		void setAddress(bool show)
		{
			settingsAddress.Checked = show;
			if (appConfig != null)
			{
				appConfig.showAddress = show;
			}
			else
				SetAddressBar(show);
		}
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
					PinToRs();
				else if (pinLink != null)
					WindowTracker.UnpinWindow(pinLink);
			}
		}
		void NisBrowser_Resize(object sender, EventArgs e)
		{
			if (appConfig != null)
			{
				appConfig.dockRegion = dockRegion; //save in memory to prevent constant disk access. save to disk on close
				Config.current.Invalidate();
			}
		}
		void NisBrowser_BuildDragContext(object sender, MouseEventArgs e, ContextMenuStrip menu)
		{

			menu.Items.Add(new ToolStripMenuItem("Back", null, (a, b) => webview.Back()) { Enabled = webview.CanGoBack });
			menu.Items.Add(new ToolStripMenuItem("Forward", null, (a, b) => webview.Forward()) { Enabled = webview.CanGoForward });
			menu.Items.Add(new ToolStripMenuItem("Reload", null, (a, b) => webview.Reload(true)) { Enabled = !webview.IsLoading });
			menu.Items.Add(new ToolStripSeparator());
			menu.Items.Add(new ToolStripMenuItem("Address bar", null, (a, b) => setAddress(!((ToolStripMenuItem)a).Checked)) { Checked = settingsAddress.Checked });
			menu.Items.Add(new ToolStripMenuItem("Pin to RS", null, (a, b) => setPinned(!((ToolStripMenuItem)a).Checked)) { Checked = settingsPinned.Checked });
			menu.Items.Add(new ToolStripSeparator());
			menu.Items.Add(new ToolStripMenuItem("Dev tools", null, (a, b) => webview.ShowDevTools()));
		}
		public void SetAddressBar()
		{
			var show = appConfig == null ? this.addressShown : appConfig.showAddress;
			if (this.InvokeRequired)
			{
				this.BeginInvoke((MethodInvoker)(() => SetAddressBar(show)));
			}
			else
			{
				SetAddressBar(show);
			}
		}
		public void SetAddressBar(bool show)
		{
			if (show)
			{
				if (!this.addressDisplay.Focused) this.addressDisplay.Text = this.webview.Address;
				this.AddressBar.Visible = true;
				this.addressShown = true;
				if (this.webview.CanGoBack)
				{
					this.backButton.BackgroundImage = Resources.backbutton2;
				}
				else
				{
					this.backButton.BackgroundImage = Resources.backbutton1;
				}
				if (this.webview.CanGoForward)
				{
					this.forwardButton.BackgroundImage = Resources.forwardbutton2;
				}
				else
				{
					this.forwardButton.BackgroundImage = Resources.forwardbutton1;
				}
				if (this.webview.IsLoading)
				{
					this.reloadButton.BackgroundImage = Resources.reloadbutton1;
				}
				else
				{
					this.reloadButton.BackgroundImage = Resources.reloadbutton2;
				}
				this.SetFavButton(false);
			}
			else
			{
				this.AddressBar.Visible = false;
				this.addressShown = false;
			}
		}

		public void DrawSettingsTS()
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new Action(DrawSettings));
			}
			else
			{
				DrawSettings();
			}
		}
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
			if (windowHidden || Width < sizeX(120) || sizeY(this.Height) < 162)
			{
				AppSettingsWindow.ShowSettings(appConfig);
				return;
			}
			base.ShowSettings();
		}

		public void SetAppSettings(AppConfigImport imported)
		{
			if (imported == null)
			{
				Output.Log("SetAppSettings() without imported settings");
				return;
			}
			appConfig.UpdateConfig(imported);
			minWidth = appConfig.minWidth;
			maxWidth = appConfig.maxWidth;
			minHeight = appConfig.minHeight;
			maxHeight = appConfig.maxHeight;
		}
		public void SetConfig()
		{
			if (appConfig == null || linkedRs == null) return;

			dockRegion.SetValue(linkedRs.hwnd, Bounds, targetScale);
			if (pinLink != null)
			{
				dockRegion = pinLink.dock;
			}

			appConfig.dockRegion = dockRegion;
			Config.current.Invalidate();
		}

		public override void CloseEvent(object sender, FormClosingEventArgs e)
		{
			if (this.webview.IsBrowserInitialized)
			{
				this.webview.GetBrowser().CloseBrowser(false);
				if (!webviewClosed)
				{
					e.Cancel = true;
					return;
				}
			}
			foreach (IBrowser browser in popups)
			{
				if (!browser.IsDisposed && !browser.MainFrame.Url.StartsWith("chrome-devtools://"))
				{
					browser.CloseBrowser(false);
				}
			}
			SetConfig();
			tooltip = "";
			CursorTooltip.SetTooltip();
			
			base.CloseEvent(sender, e);
		}
		private void webview_AddressChanged(object sender, AddressChangedEventArgs e)
		{
			importedConfig = null;
			SetAddressBar();
		}
		private void SetFavButton(bool hover)
		{
			if (this.webview.IsLoading)
			{
				favoriteButton.BackgroundImage = Resources.favoritebutton1;
				this.buttonAddApp.Visible = false;
				return;
			}
			if (appConfig != null)
			{
				favoriteButton.BackgroundImage = hover ? Resources.favoriteappbutton3 : Resources.favoriteappbutton2;
				this.buttonAddApp.Visible = false;
				return;
			}
			if (GetBookmark() == null)
			{
				this.favoriteButton.BackgroundImage = hover ? Resources.favoritebutton3 : Resources.favoritebutton2;
			}
			else
			{
				this.favoriteButton.BackgroundImage = hover ? Resources.favoritefullbutton3 : Resources.favoritefullbutton2;
			}
			if (importedConfig == null)
			{
				this.buttonAddApp.Visible = false;
				return;
			}
			this.buttonAddApp.Visible = true;
		}

		public void appIdentify(AppConfigImport import, Uri uri)
		{
			importedConfig = import;
			if (appConfig != null)
			{
				SetAppSettings(import);
				if (Lib.IsHttp(uri))
					appConfig.ToggleHttps(uri.Scheme == "https");
			}
			SetFavButton(false);
		}

		public AppConfig GetBookmark()
		{
			return Config.current.bookmarks.Find(q => !q.isApp && q.bookmarkUrl == webview.Address);
		}
		public void SetBookmark()
		{
			if (appConfig != null && appConfig.isApp)
			{
				AppSettingsWindow.ShowSettings(appConfig);
				return;
			}
			var bookmarkLink = GetBookmark();
			if (bookmarkLink != null)
			{
				AppSettingsWindow.ShowSettings(bookmarkLink);
				return;
			}
			if (!Lib.ValidateConfigUrl(webview.Address))
			{
				Output.Log("Tried to bookmark invalid url");
				return;
			}
			AppConfig bookmark = new AppConfig();
			bookmark.pinned = true;
			bookmark.showAddress = true;
			bookmark.isApp = false;
			bookmark.appName = "New bookmark";
			bookmark.bookmarkUrl = webview.Address;
			Config.current.AddBookmark(bookmark);
			AppSettingsWindow.ShowSettings(bookmark);
			return;

		}



		private void webview_FrameLoadStart(object sender, FrameLoadStartEventArgs args)
		{
			if (args.Frame.IsMain)
			{
				ClearBinds();
			}
		}
		private void webview_FrameLoadEnd(object sender, FrameLoadEndEventArgs args)
		{
			if (args.Frame.IsMain)
			{
				try
				{
					host = Lib.GetConfigHost(new Uri(args.Url));
				}
				catch (Exception)
				{
					host = "";
				}
			}
		}
		private void webview_LoadError(object sender, LoadErrorEventArgs e)
		{
			if (e.ErrorCode == CefErrorCode.Aborted) return;
			string result = Resources.errorPage.Replace("[[url]]", System.Net.WebUtility.HtmlEncode(e.FailedUrl)).Replace("[[errorcode]]", System.Net.WebUtility.HtmlEncode(e.ErrorCode.ToString())).Replace("[[errortext]]", System.Net.WebUtility.HtmlEncode(e.ErrorText));
			e.Frame.LoadHtml(result);
		}
		private void webview_HandleCreated(object sender, EventArgs e)
		{
			ZoomWebview();
		}
		public void ClearBinds()
		{
			tooltip = "";
			CursorTooltip.SetTooltip();
		}
		public override void _ApplyDockRegion()
		{
			if (dockRegion == null)
			{
				dockRegion = new DockedRegion();
				dockRegion.Left = 8;
				dockRegion.Top = 8;
				dockRegion.dock = DockSides.NW;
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
		public static void FixPinned(AppConfig targetConfig = null, RsInstance	inst=null) //draw settings for target app if nonnull. and update rs positions
		{

			Program.context.DrawPermissions();

			if (targetConfig != null)
			{
				AppSettingsWindow.DrawSettings(targetConfig);
			}

			foreach (var rs in RsInstance.instances.Values)
			{
				if (inst == null || rs == inst)
					rs.dispatcher.BeginInvoke(new Action<AppConfig>(rs.FixPinned), targetConfig);
			}
		}

		public override void SetSkin(string skinid)
		{
			base.SetSkin(skinid);

			Console.WriteLine("setskin browser: " + cScale.Width +", "+ cScale.Height);
			AddressBar.Height = sizeY(currentSkin.imgs["addressBack"].Height);
			AddressBar.BackgroundImage = currentSkin.imgs["addressBack"];

			var fontColor = Lib.ParseColString(currentSkin.config.fontColor);
			this.settingsPinned.ForeColor = fontColor;
			this.settingsPixels.ForeColor = fontColor;
			this.settingsAddress.ForeColor = fontColor;
			this.settingsTooltips.ForeColor = fontColor;
			this.settingsGamestate.ForeColor = fontColor;
			this.addressDisplay.ForeColor = fontColor;
			searchTextbox.ForeColor= fontColor;

			var addressBack = Lib.ParseColString(currentSkin.config.addressBackColor);
			this.addressDisplay.BackColor = addressBack;
			searchTextbox.BackColor= addressBack;

			searchPanel.BackgroundImage = currentSkin.imgs["background"];
			searchPanel.Height += sizeY(currentSkin.config.borderBottom) - searchBorderB.Height;
			searchBorderR.Height += sizeY(currentSkin.config.borderBottom) - searchBorderB.Height;
			searchPanel.Width += sizeX(currentSkin.config.borderRight) - searchBorderR.Width;
			searchBorderB.Width += sizeX(currentSkin.config.borderRight) - searchBorderR.Width;
			searchBorderR.Width = sizeX(currentSkin.config.borderRight);
			searchBorderR.BackgroundImage = currentSkin.imgs["borderR"];
			searchBorderB.Height = sizeY(currentSkin.config.borderBottom);
			searchBorderB.BackgroundImage=currentSkin.imgs["borderB"];
			searchBorderBR.Width=sizeX(currentSkin.config.borderRight);
			searchBorderBR.Height=sizeY(currentSkin.config.borderBottom);
			searchBorderBR.BackgroundImage = currentSkin.imgs["borderBR"];

		}
		public void ShowSearch()
		{
			if (InvokeRequired)
			{
				this.BeginInvoke(new Action(ShowSearch));
				return;
			}
			searchTextbox.Text = "";
			searchPanel.Visible = true;
			searchTextbox.Focus();
		}
		public void HideSearch()
		{
			if (InvokeRequired)
			{
				this.BeginInvoke(new Action(HideSearch));
				return;
			}
			searchPanel.Visible = false;
			webview.StopFinding(true);
			webview.Focus();
		}
		public bool CheckPermission(Permission type)
		{
			if (type == Permission.Interface)
				return true;
			if (appConfig == null)
				return false;
			return appConfig.CheckPermission(type);
		}
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleControl(factor, specified);
			ZoomWebview();
		}
		public void ZoomWebview()
		{
			if (webview != null)
				webview.SetScale(cScale.Width / 2f + cScale.Height / 2f);
		}
		protected override void WndProc(ref Message m) //mouse back/forward buttons are handled in windows 10 but only navigate back and forward depending on mouse position. this bypasses the mouse position check
		{
			if (m.Msg == 0x031d)
			{
				int appcommand = ((int)m.LParam >> 16) & 0xFF;//mouse back button
				if (appcommand == 1)//BROWSER_BACKWARD
				{
					webview.Back();
					return;
				}
				//mouse forw button
				else if (appcommand == 2)//BROWSER_FORWARD
				{
					webview.Forward();
					return;
				}
			}

			base.WndProc(ref m);
		}
		public override void PinToRs()
		{
			base.PinToRs();
			pinLink.PinClose += () =>
			{
				JsEventForwarder.DoEvent(new JsEventRsUnLinked());
			};
			JsEventForwarder.DoEvent(new JsEventRsLinked());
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NisBrowser));
            this.AddressBar = new Velrorel.Alt1.customControls.StrechPanel();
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
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.searchPanel = new System.Windows.Forms.Panel();
            this.searchCloseButton = new System.Windows.Forms.Button();
            this.searchFindButton = new System.Windows.Forms.Button();
            this.searchTextbox = new System.Windows.Forms.TextBox();
            this.searchBorderR = new Velrorel.Alt1.customControls.StrechPanel();
            this.searchBorderB = new Velrorel.Alt1.customControls.StrechPanel();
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
		public StrechPanel AddressBar;
		public TextBox addressDisplay;
		public Panel forwardButton;
		public Panel backButton;
		public Panel reloadButton;
		public Panel buttonAddApp;
		public Panel favoriteButton;
		public Label appNameLabel;
		public CheckBox settingsPixels;
		public CheckBox settingsGamestate;
		public CheckBox settingsTooltips;
		public CheckBox settingsAddress;
		public Label label1;
		public CheckBox settingsPinned;
		private HelpIcon helpIcon1;
		private ToolTip toolTip1;
		private Panel searchPanel;
		private Button searchCloseButton;
		private Button searchFindButton;
		private TextBox searchTextbox;
		private customControls.StrechPanel searchBorderR;
		private customControls.StrechPanel searchBorderB;
		private Panel searchBorderBR;
	}
}
