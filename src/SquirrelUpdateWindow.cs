/*
 * Handles installing, updating and uninstalling the app through Squirrel, and shows a single
 * update window with release notes in an embedded browser. At startup, StartupArgCheck records
 * whether the app runs from a Squirrel install and lets Squirrel's install, update and uninstall
 * hooks do their setup before the process exits. Those hooks write or remove the startup Run
 * entry, the link-protocol registration and shortcuts. An update check opens the window, whose
 * buttons start the download and then offer a restart. FixStartMenuExtras makes the start-menu
 * folder hold exactly the wanted app and account shortcuts.
 */
using CefSharp.WinForms;
using Microsoft.Win32;
using Squirrel;
using Squirrel.Shell;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
	public partial class SquirrelUpdateWindow : Form
	{
		/// <summary>
		/// Set by StartupArgCheck; CheckForUpdateAsync does nothing without it, apart from an
		/// optional balloon.
		/// </summary>
		public static bool isInstalled = false;
		public static bool showCheckResult = false;
		/// <summary>
		/// The one open update window, or null; its FormClosing handler clears it, so the next
		/// ShowWindow builds a new one.
		/// </summary>
		public static SquirrelUpdateWindow currentWindow = null;
		/// <summary>
		/// Squirrel's root app directory with a trailing backslash.
		/// </summary>
		public static string installPath;

		/// <summary>
		/// Highest-version release found by the last successful update check.
		/// </summary>
		public static ReleaseEntry newestExe = null;
		public static NuGet.SemanticVersion version;

		/// <summary>
		/// File name, without extension, of the main shortcut, which every shortcut sweep skips and
		/// never deletes.
		/// </summary>
		static string alt1Name = "Alt1 Toolkit";

		/// <summary>
		/// True while a delayed shortcut fix is pending, so repeat InvalidateShortcuts calls are
		/// dropped.
		/// </summary>
		static bool shortcutsinvalidated = false;

		public ChromiumWebBrowser browser;

		private System.ComponentModel.IContainer components = null;
		private Panel browserPanel;
		private Label label1;
		private Button updateLaterButton;
		private Button restartButton;
		private Button updateNowButton;
		private ProgressBar updateProgress;
		private Button cancelButton;
		private LinkLabel browserLink;

		public static void StartupArgCheck()
		{
			bool shutdown = false;
			try
			{

				// This uses the base release URL with no track suffix. Any exception from building
				// the manager or reading its version lands in the catch, which treats the process
				// as running outside an install.
				using (var mgr = new Squirrel.UpdateManager(Constants.releaseUrl, null, null, null))
				{
					isInstalled = true;
					installPath = mgr.RootAppDirectory + "\\";
					Program.filePath = SquirrelUpdateWindow.installPath;

					version = mgr.CurrentlyInstalledVersion();
					Output.Log("Installed by squirrel, alt1 version: " + mgr.CurrentlyInstalledVersion().Version.ToString());

					// handle update events:
					Squirrel.SquirrelAwareApp.HandleEvents(
						onInitialInstall: v =>
						{
						InstallThisVersion(mgr, true);
						// The update track is chosen only on first install; later updates keep
						// whatever track the config holds.
						Config.current.updateTrack = DetermineUpdateTrack();
							shutdown = true;
						},
						onAppUpdate: v =>
						{
						InstallThisVersion(mgr);
							shutdown = true;
						},
						onAppObsoleted: v =>
						{
						shutdown = true;
						},
						onAppUninstall: v =>
						{
						UnInstall(mgr);
							WarnIfRsRestartNeeded();
						shutdown = true;
						},
						onFirstRun: () =>
						{
						new FirstRun().Show();
						}
					);
				}

			}
			catch (Exception)
			{
				SquirrelUpdateWindow.isInstalled = false;
				Output.Log("Not installed by squirrel");
			}

			// The flag is set inside the hook callbacks but checked only after the using block, so
			// the manager is disposed before the process exits.
			if (shutdown)
			{
				Environment.Exit(0);
			}

		}

		/// <summary>
		/// Queries WMI's SecurityCenter2 for installed antivirus products. If any display name
		/// matches either whole word in the pattern, case-insensitively, the Slow track is
		/// returned; otherwise, including when none is listed or WMI is missing, Normal is returned.
		/// </summary>
		public static SquirrelUpdateTrack DetermineUpdateTrack()
		{
			bool isavg = false;
			ManagementObjectCollection data;
			try
			{
				data = new ManagementObjectSearcher(@"root\SecurityCenter2", "SELECT * FROM AntiVirusProduct").Get();
			}
			catch (Exception e)
			{
				// Without WMI (as under Mono) no product can be listed, so the Normal track.
				Output.Log("antivirus query failed: " + e.Message);
				return SquirrelUpdateTrack.Normal;
			}
			foreach (var virusChecker in data)
			{
				if (Regex.Match((string)virusChecker["displayName"], @"\bAVG\b|\bAvast\b", RegexOptions.IgnoreCase).Success)
				{
					isavg = true;
				}
			}
			if (!isavg)
			{
				return SquirrelUpdateTrack.Normal;
			}
			return SquirrelUpdateTrack.Slow;
		}

		/// <summary>
		/// On first install, the run-on-start entry and the protocol are always registered. On
		/// later updates, they are re-registered only if already present. GetRunOnStart(true)
		/// accepts an entry pointing at any path, and SetRunOnStart then rewrites it with this
		/// executable's path.
		/// </summary>
		public static void InstallThisVersion(UpdateManager mgr, bool isInitial = false)
		{
			if (mgr != null)
			{
				mgr.CreateShortcutForThisExe();
				Output.Log("Shortcuts refs updated");
			}
			if (isInitial || GetRunOnStart(true))
			{
				SetRunOnStart(true);
				Output.Log("Runonstart ref updated");
			}

			if (isInitial || GetSchemeInstalled())
			{
				SetScheme(true);
				Output.Log("Alt1 scheme ref updated");
			}

			Config.current.Invalidate();
		}

		public static void ForceCreateShortcutForThisExe(UpdateManager mgr)
		{
			// Shortcuts are keyed by the entry executable's file name, so they go in both the
			// start menu and desktop for that exe.
			string thisExeName = Path.GetFileName(Assembly.GetEntryAssembly().Location);
			mgr.CreateShortcutsForExecutable(thisExeName, ShortcutLocation.StartMenu | ShortcutLocation.Desktop, false);
		}

		public static void UnInstall(UpdateManager mgr)
		{
			if (mgr != null)
			{
				mgr.RemoveShortcutForThisExe();
			}
			SquirrelUpdateWindow.SetRunOnStart(false);
			SquirrelUpdateWindow.SetScheme(false);

			// With removeAll, the wanted list stays empty, so every extra shortcut in the folder
			// is deleted and only the main one is kept.
			FixStartMenuExtras(true);
		}
		/// <summary>
		/// Migrates the config step by step. Each block runs when the saved version is below its
		/// threshold, so a very old config goes through every later block in order.
		/// </summary>
		public static async Task UpdateConfig(int oldversion)
		{
			if (oldversion < 1004006)
			{
				foreach (var req in Config.current.bookmarks)
				{
					// Only bookmarks that have no activator objects yet are converted, and the
					// string list is then cleared, so a second run adds no duplicates.
					if (req.activatorObjects.Count == 0)
					{
						foreach (string r in req.activators)
						{
							var a = new AppActivator();
							a.activator = r;
							a.fromConfig = false;
							a.legacy = true;
							req.activatorObjects.Add(a);
						}
						req.activators.Clear();
					}
				}
				Config.current.MessageLastCheck = Lib.TimeJs(Config.current.MessageLastCheck);

				await Alt1Commands.InstallDefaultApps();
			}
			if (oldversion < 1007000)
			{
				//migrate existing active request handles to activeRequestHandlers
				foreach (var app in Config.current.bookmarks)
				{
					if (app.isApp)
					{
						foreach (var rh in app.requestHandlers)
						{
							if (rh.isMainHandler)
							{
								// The dictionary is keyed by handler name, so if two apps have a
								// main handler with the same name, the later bookmark overwrites
								// the earlier.
								Config.current.requestHandlers[rh.handlerName] = new ActiveRequestHandler() { handlerName = rh.handlerName, isapp = true, url = app.bookmarkUrl };
							}
						}
					}
				}
			}
		}

		public static bool isDllfilesLocked()
		{
			string appfolder = AppDomain.CurrentDomain.BaseDirectory;
			bool l64 = Lib.IsFileLocked(new FileInfo(appfolder + "InjectDLL64.dll"));
			bool l86 = Lib.IsFileLocked(new FileInfo(appfolder + "Alt1GlHook.dll"));
			// A non-short-circuit OR, so both DLLs are always checked; the result is true if
			// either reports locked.
			return (l64 | l86);
		}



		public static void WarnIfRsRestartNeeded()
		{
			if (isDllfilesLocked())
			{
				//need to tell user to restart rs to complete uninstall
				var res = MessageBox.Show("Please close Runescape to complete the uninstall. This can be ignored if you're not reinstalling.", "Alt1 Toolkit", MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation);
				Output.Log(res);
				// Retry rechecks only once; Cancel, or a retry that finds the files free, ends
				// without another prompt.
				if (res == DialogResult.Retry && isDllfilesLocked())
				{
					MessageBox.Show("Failed to complete cleanup, you will have to close Runescape and/or reboot before reinstalling.", "Alt1 Toolkit", MessageBoxButtons.OK);
				}
			}
		}

		public static async Task CheckForUpdateAsync(bool showResult = false)
		{
			if (!isInstalled)
			{
				if (showResult)
				{
					IconManager.trayIcon.ShowBalloonTip(3000, "Not installed", "You need to have Alt1 installed to use the update feature.", ToolTipIcon.Info);
				}
				return;
			}
			Output.Log("starting update check");

			// The feed URL is the release URL plus the track name, e.g. ".../Slow" when the track
			// is Slow.
			using (var mgr = new UpdateManager(Constants.releaseUrl + "/" + Config.current.updateTrack.ToString(), null, null, null))
			{

				var update = await mgr.CheckForUpdate(false, null, UpdaterIntention.Update);

				if (update.ReleasesToApply.Count > 0)
				{
					// Sorting by version and taking the last entry stores the highest release
					// among those to apply, whatever order the feed lists them in.
					SquirrelUpdateWindow.newestExe = update.ReleasesToApply.OrderBy(x => x.Version).Last();

					ShowWindow();
				}
				else if (showResult)
				{
					IconManager.trayIcon.ShowBalloonTip(3000, "No updates found", "You're running the latest version of Alt1. (" + Constants.releaseString + ")", ToolTipIcon.Info);
				}
			}
			Output.Log("update check done");
		}

		public static async Task UpdateAsync()
		{

			using (var mgr = new UpdateManager(Constants.releaseUrl + "/" + Config.current.updateTrack.ToString()))
			{
				// UpdateProgress is called as the download and apply advance; UpdateCompleted runs
				// only if UpdateApp finishes without throwing.
				await mgr.UpdateApp(UpdateProgress);
			}
			UpdateCompleted();

		}

		public static void UpdateProgress(int p)
		{
			Output.Log("update progress: " + p.ToString());
			// BeginInvoke needs a window handle, so progress is only logged when no window exists
			// or its handle is not created yet.
			// One read of the window, which a close on its own thread can clear meanwhile.
			var window = currentWindow;
			if (window == null || !window.IsHandleCreated)
			{
				return;
			}
			// The value is marshalled onto the window's own thread before the progress bar is
			// touched.
			window.BeginInvoke(new Action(() =>
			{
				window.updateProgress.Value = p;
			}));
		}

		public static void UpdateCompleted()
		{
			// The balloon goes through Program.dispatcher, so it shows even when the update window
			// has been closed.
			Program.dispatcher.BeginInvoke(new Action(() =>
			{
				IconManager.trayIcon.ShowBalloonTip(10000, "Update Complete", "Alt1 has been updated. Updates will take effect after restarting Alt1.", ToolTipIcon.Info);
			}));

			if (currentWindow != null)
			{
				currentWindow.BeginInvoke(new Action(() =>
				{
					currentWindow.updateProgress.Value = 100;
					currentWindow.restartButton.Enabled = true;
					currentWindow.cancelButton.Enabled = false;
				}));
			}
		}
		/// <summary>
		/// Keeps one window at most: an existing one is activated on its own thread, otherwise the
		/// constructor builds and shows a new one.
		/// </summary>
		public static void ShowWindow()
		{
			if (currentWindow != null)
			{
				currentWindow.BeginInvoke(new Action(() =>
				{
					currentWindow.Activate();
				}));
				return;
			}
			currentWindow = new SquirrelUpdateWindow();

		}

		public SquirrelUpdateWindow()
		{
			this.FormClosing += (s, e) => { currentWindow = null; };
			InitializeComponent();
			// The browser is added after InitializeComponent because browserPanel only exists once
			// the designer code has run.
			browser = new ChromiumWebBrowser(Velrorel.Alt1.Constants.messageUrl + "?alt1&noside&tags=alt1release&version=" + Velrorel.Alt1.Constants.releaseString);
			browser.Dock = DockStyle.Fill;
			browserPanel.Controls.Add(browser);

			
			this.Show();
		}




		#region UI

		private void updateLaterButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}


		private void updateNowButton_Click(object sender, EventArgs e)
		{
			// The update runs fire-and-forget. If the window closes, currentWindow is cleared, and
			// later progress and completion calls skip the window but still log and show the
			// balloon.
			Lib.Forget(UpdateAsync());
			cancelButton.Enabled = true;
			updateLaterButton.Enabled = false;
			updateNowButton.Enabled = false;
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void restartButton_Click(object sender, EventArgs e)
		{
			Program.ExitMain(true);
		}

		private void browserLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Lib.OpenBrowser(Velrorel.Alt1.Constants.messageUrl + "?tags=alt1release&version=" + Velrorel.Alt1.Constants.releaseString);
		}
		#endregion

		/// <summary>
		/// Writes or deletes a per-user Run value holding the quoted executable path and mirrors
		/// the choice into the config. Deleting a missing value does not throw. False only when the
		/// Run key cannot be opened or made.
		/// </summary>
		public static bool SetRunOnStart(bool runOnStart)
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
			if (key == null)
			{
				return false;
			}
			if (runOnStart)
			{
				key.SetValue("VelroRel Alt1", '"' + Application.ExecutablePath + '"');
			}
			else
			{
				key.DeleteValue("VelroRel Alt1", false);
			}
			if (Config.current != null)
			{
				Config.current.runOnStartup = runOnStart;
			}
			return true;
		}

		/// <summary>
		/// Besides reading, this writes the result into Config.current.runOnStartup. Without
		/// anyVersion, the stored value must equal the quoted current path ignoring case. For
		/// example, a value of "C:\A\app.exe" in quotes matches a path of c:\a\app.exe.
		/// </summary>
		public static bool GetRunOnStart(bool anyVersion = false)
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", false);
			if (key == null)
			{
				return false;
			}

			string val = key.GetValue("VelroRel Alt1", "") as string;
			bool b = false;
			if (String.IsNullOrEmpty(val))
			{
				b = false;
			}
			else if (!anyVersion && val.ToLower() != ('"' + Application.ExecutablePath.ToLower() + '"'))
			{
				b = false;
			}
			else
			{
				b = true;
			}


			if (Config.current != null)
			{
				Config.current.runOnStartup = b;
			}
			return b;
		}


		public static bool GetSchemeInstalled()
		{
			// True when a per-user classes subkey with the scheme name exists; the
			// null-conditional yields false if the classes key cannot be opened.
			bool b = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\classes", true)?.OpenSubKey(Constants.schemeName) != null;
			if (Config.current != null)
			{
				Config.current.schemeInstalled = b;
			}
			return b;
		}

		public static bool SetScheme(bool enable)
		{
			// Starts from the last known state, so when the registry write throws, that state is
			// returned and kept.
			bool b = Config.current != null ? Config.current.schemeInstalled : false;

			try
			{
				RegistryKey classesKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\classes");
				if (enable)
				{
					RegistryKey key = classesKey.CreateSubKey(Constants.schemeName);

					key.SetValue(null, "Alt1");
					// The empty "URL Protocol" value is what makes Windows treat the key as a link
					// protocol; the open command passes the clicked URL as %1 inside a protocolurl
					// argument.
					key.SetValue("URL Protocol", "");

					RegistryKey defaultIcon = key.CreateSubKey("DefaultIcon");
					defaultIcon.SetValue(null, System.Windows.Forms.Application.ExecutablePath);

					RegistryKey command = key.CreateSubKey("shell").CreateSubKey("open").CreateSubKey("command");
					command.SetValue(null, "\"" + System.Windows.Forms.Application.ExecutablePath + "\" \"protocolurl=%1\"");

					b = true;
				}
				else
				{
					classesKey.DeleteSubKeyTree(Constants.schemeName,false);
					b = false;
				}
			}
			catch (Exception e)
			{
				Output.Log("failed to toggle registry setting for alt1 url protocol: " + e.Message);
			}
			if (Config.current != null)
			{
				Config.current.schemeInstalled = b;
			}
			return b;
		}

		public static void InvalidateShortcuts()
		{
			if (shortcutsinvalidated)
			{
				return;
			}

			// The flag is cleared before the fix runs, so a call made during the fix schedules one
			// more pass instead of being lost.
			shortcutsinvalidated = true;
			Lib.Delay(() =>
			{
				shortcutsinvalidated = false;
				FixStartMenuExtras();
			}, 1000);
		}

		public enum ShortcutType
		{
			Uknown,
			LauncherAccount,
			AppShortcut
		}
		public class ExistingShortcutData
		{
			/// <summary>
			/// Stays Uknown unless both the name and the launch argument match the account
			/// patterns.
			/// </summary>
			public ShortcutType type = ShortcutType.Uknown;
			public string shortcutName;
			public string shortcutDescription;
			public string launchArguments;

			// account type
			public string accountName;
			public string accountId;
		}

		/// <summary>
		/// Lists every .lnk in the app's start-menu folder except the main shortcut. Unrecognised
		/// links are still returned, with the type Uknown. A missing folder or an enumeration error
		/// gives whatever was collected so far.
		/// </summary>
		public static List<ExistingShortcutData> EnumerateShortcuts()
		{
			var found = new List<ExistingShortcutData>();
			var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "Programs", "VelroRel");
			if (!Directory.Exists(folder))
			{
				Output.Log("Failed to find start menu folder while updating app links");
				return found;
			}
			try
			{
				foreach (var f in Directory.EnumerateFiles(folder))
				{
					if (Path.GetFileNameWithoutExtension(f) == alt1Name) continue;
					if (Path.GetExtension(f) != ".lnk") continue;

					using (var link = new ShellLink(f))
					{
						var name = Path.GetFileNameWithoutExtension(f);

						var d = new ExistingShortcutData()
						{
							shortcutName = name,
							shortcutDescription = link.Description
						};

						found.Add(d);

						// found = RuneScape runner
						var m = Regex.Match(name, @"^RuneScape - Play as ([\w \-]+)$");

						if (m.Success)
						{
							var launch = Regex.Match(link.Arguments, @"alt1://launchgame/(\d+)\b");

							if (launch.Success)
							{
								d.type = ShortcutType.LauncherAccount;
								d.accountName = m.Groups[1].Value;
								d.accountId = launch.Groups[1].Value;
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				Output.Log("error while updating start menu shortcuts: " + e.Message);
			}

			return found;
		}

		private class appShortCutData
		{
			public string alt1schemeurl;
			public string filename;
			public string args;
			public string description;
			public string name;
			public string icon;
			public string iconPath;

			public string getShellArguments()
			{
				var s = alt1schemeurl.Replace("\\", "").Replace("\"", "");
				s = "protocolurl=\"" + s + "\"";
				return s;
			}
		}

		/// <summary>
		/// First builds the list of wanted shortcuts, then reconciles the folder. Each existing
		/// link is kept only if one wanted entry matches its path, description, target and
		/// arguments; that entry is then removed from the list. Every other link is deleted.
		/// Whatever remains in the list is created.
		/// </summary>
		public static void FixStartMenuExtras(bool removeAll = false)
		{
			Output.Log("Starting app .lnk shortcuts check");

			// START MENU
			var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "Programs", "VelroRel");
			if (!Directory.Exists(folder))
			{
				Output.Log("Failed to find start menu folder while updating app links");
				return;
			}


			List<appShortCutData> shortcuts = new List<appShortCutData>();

			// Every link must target the entry executable; a link aimed anywhere else fails the
			// match and is recreated.
			var selfPath = (Assembly.GetEntryAssembly().Location ?? "");

			if (!removeAll)
			{
				if (Config.current.startmenuAppShortcuts)
				{
					foreach (var app in Config.current.bookmarks)
					{
						if (!app.isApp) continue;
						if (app.appName == alt1Name) continue;

						string name = "Alt1 - " + app.appName;
						var invalids = System.IO.Path.GetInvalidFileNameChars();
						// Invalid file-name characters become single underscores; empty pieces are
						// dropped. For example, "A//B" and "A/B" both become "A_B".
						name = String.Join("_", name.Split(invalids, StringSplitOptions.RemoveEmptyEntries));

						string alturl = "alt1://openapp/" + Uri.EscapeUriString(app.bookmarkUrl);

						var shortcut = new appShortCutData();
						string filename = folder + "\\" + name;
						shortcut.alt1schemeurl = alturl;
						shortcut.filename = filename + ".lnk";
						shortcut.iconPath = filename + ".ico";
						shortcut.description = app.description;
						shortcut.name = app.appName;
						shortcut.icon = app.icon;
						// When two names sanitise to the same file, the first one wins.
						if (!shortcuts.Any(q => q.filename == shortcut.filename))
						{
							shortcuts.Add(shortcut);
						}
					}
				}

				// Account shortcuts are built even when app shortcuts are turned off in the
				// config.
				foreach (var account in Config.current.launcherAccounts)
				{
					string name = "RuneScape - Play as " + account.username;
					var invalids = System.IO.Path.GetInvalidFileNameChars();
					name = String.Join("_", name.Split(invalids, StringSplitOptions.RemoveEmptyEntries));

					string alturl = "alt1://launchgame/" + Uri.EscapeUriString(account.accountId);

					var shortcut = new appShortCutData();
					string filename = folder + "\\" + name;
					shortcut.alt1schemeurl = alturl;
					shortcut.filename = filename + ".lnk";
					shortcut.iconPath = filename + ".ico";
					shortcut.description = "RuneScape launcher shortcut provided by Alt1 Toolkit. Use this link to directly log in as " + account.username + ".";
					shortcut.name = name;
					shortcut.icon = account.accountIcon;
					if (!shortcuts.Any(q => q.filename == shortcut.filename))
					{
						shortcuts.Add(shortcut);
					}

				}
			}

			try
			{
				foreach (var f in Directory.EnumerateFiles(folder))
				{
					if (Path.GetFileNameWithoutExtension(f) == alt1Name) continue;
					if (Path.GetExtension(f) != ".lnk") continue;

					using (var link = new ShellLink(f))
					{
						bool found = false;

						foreach (var s in shortcuts)
						{
							if (f != s.filename) continue;
							// A changed description, such as an edited app description, fails the
							// match, so the link is deleted and written again.
							if (link.Description != s.description) continue;

							if (link.Target != selfPath) continue;
							if (link.Arguments != s.getShellArguments()) continue;

							found = true;
							shortcuts.Remove(s);
							break;
						}

						if (!found)
						{
							File.Delete(f);
							Output.Log("App shortcut removed: " + Path.GetFileName(f));
						}
					}
				}
				// An exception anywhere above stops the whole pass, including these writes; it is
				// only logged.
				foreach (var s in shortcuts)
				{
					using (var link = new ShellLink())
					{
						//write icon
						var icon = ImageCache.Base64ToImage(s.icon);

						// When the icon cannot be decoded, no .ico is written, but IconPath still
						// points at that file name.
						if (icon != null)
						{
							var fs = new FileStream(s.iconPath, FileMode.Create);
							ImageCache.ImgToIconStream(fs, icon);
							fs.Close();
							icon.Dispose();
						}


						link.Target = selfPath;
						link.Arguments = s.getShellArguments();
						link.WorkingDirectory = Program.exePath;
						link.Description = s.description;
						link.DisplayMode = Squirrel.Shell.ShellLink.LinkDisplayMode.edmNormal;
						link.IconPath = s.iconPath;
						link.Save(s.filename);
						Output.Log("App shortcut added for: " + s.name);
					}

				}

			}
			catch (Exception e)
			{
				Output.Log("error while updating start menu shortcuts: " + e.Message);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Restart and Cancel start disabled and are enabled only by the update flow; TopMost keeps
		/// the window above other windows.
		/// </summary>
		private void InitializeComponent()
		{
			this.browserPanel = new Panel();
			this.label1 = new Label();
			this.updateLaterButton = new Button();
			this.restartButton = new Button();
			this.updateNowButton = new Button();
			this.updateProgress = new ProgressBar();
			this.cancelButton = new Button();
			this.browserLink = new LinkLabel();
			this.SuspendLayout();
			// 
			// browserPanel
			// 
			this.browserPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.browserPanel.Location = new Point(15, 34);
			this.browserPanel.Name = "browserPanel";
			this.browserPanel.Size = new Size(357, 307);
			this.browserPanel.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new Size(203, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "An update for the Alt1 Toolkit is available.";
			// 
			// updateLaterButton
			// 
			this.updateLaterButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.updateLaterButton.Location = new Point(106, 376);
			this.updateLaterButton.Name = "updateLaterButton";
			this.updateLaterButton.Size = new Size(85, 23);
			this.updateLaterButton.TabIndex = 4;
			this.updateLaterButton.Text = "Ignore";
			this.updateLaterButton.UseVisualStyleBackColor = true;
			this.updateLaterButton.Click += new EventHandler(this.updateLaterButton_Click);
			// 
			// restartButton
			// 
			this.restartButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.restartButton.Enabled = false;
			this.restartButton.Location = new Point(287, 376);
			this.restartButton.Name = "restartButton";
			this.restartButton.Size = new Size(85, 23);
			this.restartButton.TabIndex = 6;
			this.restartButton.Text = "Restart Alt1";
			this.restartButton.UseVisualStyleBackColor = true;
			this.restartButton.Click += new EventHandler(this.restartButton_Click);
			// 
			// updateNowButton
			// 
			this.updateNowButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.updateNowButton.Location = new Point(15, 376);
			this.updateNowButton.Name = "updateNowButton";
			this.updateNowButton.Size = new Size(85, 23);
			this.updateNowButton.TabIndex = 3;
			this.updateNowButton.Text = "Update";
			this.updateNowButton.UseVisualStyleBackColor = true;
			this.updateNowButton.Click += new EventHandler(this.updateNowButton_Click);
			// 
			// updateProgress
			// 
			this.updateProgress.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.updateProgress.Location = new Point(15, 347);
			this.updateProgress.Name = "updateProgress";
			this.updateProgress.Size = new Size(357, 23);
			this.updateProgress.Step = 1;
			this.updateProgress.TabIndex = 6;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cancelButton.Enabled = false;
			this.cancelButton.Location = new Point(196, 376);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(85, 23);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
			// 
			// browserLink
			// 
			this.browserLink.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.browserLink.AutoSize = true;
			this.browserLink.Location = new Point(287, 9);
			this.browserLink.Name = "browserLink";
			this.browserLink.Size = new Size(85, 13);
			this.browserLink.TabIndex = 1;
			this.browserLink.TabStop = true;
			this.browserLink.Text = "Show in browser";
			this.browserLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.browserLink_LinkClicked);
			// 
			// SquirrelUpdateWindow
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(384, 411);
			this.Controls.Add(this.browserLink);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.updateProgress);
			this.Controls.Add(this.updateNowButton);
			this.Controls.Add(this.restartButton);
			this.Controls.Add(this.updateLaterButton);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.browserPanel);
			this.Icon = Velrorel.Alt1.Properties.Resources.icon;
			this.MinimumSize = new Size(400, 410);
			this.Name = "SquirrelUpdateWindow";
			this.Text = "Update Alt1 Toolkit?";
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
