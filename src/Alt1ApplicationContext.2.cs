using CefSharp;
using Microsoft.Win32;
using Newtonsoft.Json;
using Squirrel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
	class Alt1ApplicationContext : ApplicationContext
	{
		public HotKeyManager.HotkeyWindow messageWindow;
		bool clickingIcon = false;
		public List<NisWindow> nisWindows = new List<NisWindow>();
		public static bool started = false;
		public IEnumerable<NisBrowser> allAppWindows => nisWindows.Where(w => w is NisBrowser).Select(w => w as NisBrowser);
		public IEnumerable<NisBrowser> appWindows(RsInstance instance) => appWindows(null, instance);
		public IEnumerable<NisBrowser> appWindows(AppConfig app) => appWindows(app, null);
		public IEnumerable<NisBrowser> appWindows(AppConfig app, RsInstance inst)
		{
			return nisWindows.Select(w => new
			{
				w,
				b = w as NisBrowser
			}).Where(a => a.b != null && (app == null || a.b.appConfig == app) && (inst == null || a.b.linkedRs == inst)).Select(a => a.b);
		}

		#region events
		public static event Action Started;
		public Alt1ApplicationContext()
		{
			Application.Idle += Startup;
		}

		public void LateStartup()
		{
			RsInstance.ScanWindowsForRs();
			HotKeyManager.HotKeyPressed += HotkeyActivator.HotkeyPressed;
			if (!SetHotKeys())
			{
				IconManager.trayIcon.ShowBalloonTip(3000, "Failed to bind Alt1 hotkeys", "An other program might be using the hotkeys already, you can change the hotkeys in the settings menu.", System.Windows.Forms.ToolTipIcon.Info);
			}
			Lib.Forget(SquirrelUpdateWindow.CheckForUpdateAsync(false));

			Lib.Forget(Alt1Commands.InstallNewDefaultApps());

			Started?.Invoke();
		}
		public void Startup(Object pointlessarg1, EventArgs pointlessarg2)
		{
			Application.Idle -= Startup;
			Console.WriteLine("startup");

			if (!Velrorel.Alt1.Config.Load())
			{
				if (!Velrorel.Alt1.Config.ForceReset())
				{
					MessageBox.Show("Invalid default config, please contact VelroRel admin.");
					Velrorel.Alt1.Program.ExitMain(false);
					return;
				}
			}
			Alt1Native.CpuFeatureFlags features = Alt1Native.CpuFeatures();
			if (Velrorel.Alt1.Config.current.disableCpuVectorAccelleration)
			{
				features |= Alt1Native.CpuFeatureFlags.vector_disabled;
			}
			Output.Log("cpu features:" + features.ToString());
			ErrorWindow.CpuFeatureString = features.ToString();

			Microsoft.Win32.SystemEvents.PowerModeChanged += this.OnPowerChange;

			if (Velrorel.Alt1.Config.current.lastStartVersion != Velrorel.Alt1.Constants.releaseInt && Velrorel.Alt1.Config.current.lastStartVersion != 0)
			{
				Lib.Forget(SquirrelUpdateWindow.UpdateConfig(Velrorel.Alt1.Config.current.lastStartVersion));
			}
			Velrorel.Alt1.Config.current.lastStartVersion = Velrorel.Alt1.Constants.releaseInt;
			Velrorel.Alt1.Config.current.Invalidate();

			Lib.Forget(MessageCentre.DownloadMessages(true));

			OCR.chatfont = OCR.ImportAAFont(Velrorel.Alt1.Properties.Resources.fontchat);
			OCR.xpfont = OCR.ImportAAFont(Velrorel.Alt1.Properties.Resources.fontxpcounter);
			OCR.chatmono = OCR.ImportAAFont(Velrorel.Alt1.Properties.Resources.fontchatnoshadow);

			OCR.fonts = new Dictionary<string,OCR.AAFontImport>();
			OCR.fonts["chat"] = OCR.chatfont;
			OCR.fonts["xpcounter"] = OCR.xpfont;
			OCR.fonts["chatmono"] = OCR.chatmono;

			if (!SkinManager.DetectSkins() || (!SkinManager.SetSkin(Config.current.skinId) && !SkinManager.SetSkin(Constants.defaultSkinId)))
			{
				System.Windows.Forms.MessageBox.Show("Couldn't load the default skin set, your installation is incomplete.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Program.ExitMain(false);
			}

			WinApiPlug.InitEventDict();
			WinEventHook.Start();

			IconManager.StartUp();

			started = true;

			LateStartup();
		}
		#endregion

		private void OnPowerChange(object s, Microsoft.Win32.PowerModeChangedEventArgs e)
		{
			if (e.Mode == PowerModes.Resume)
			{
				foreach (var app in Config.current.bookmarks)
				{
					if (app.statusDaemon != null)
					{
						app.statusDaemon.Run(null, null);
					}
				}
			}
		}

		private void trayIcon_Click(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (clickingIcon)
				{
					this.HideAllWindows();
					clickingIcon = false;
				}
				else
				{
					this.ShowAllWindows();
					clickingIcon = true;
					Lib.Delay(() => clickingIcon = false, Constants.doubleClick);
				}
			}
		}
		public void ShowAllWindows()
		{
			foreach (NisWindow w in nisWindows)
			{
				w.SetVisibilityTS(true);
			}
		}
		public void HideAllWindows()
		{
			foreach (NisWindow w in nisWindows)
			{
				w.SetVisibilityTS(false);
			}
		}

		public void OpenNisWindow(NisWindow window)
		{
			this.nisWindows.Add(window);

		}
		public void CloseNisWindow(NisWindow window)
		{
			nisWindows.Remove(window);
		}

		public void DrawPermissions()
		{
			if (SettingsWindow.currentWindow != null)
			{
				SettingsWindow.currentWindow.BeginInvoke((MethodInvoker)(() => SettingsWindow.currentWindow.DrawAppData()));
			}
			AppSettingsWindow.DrawAllWindows();
			foreach (var appWindow in this.allAppWindows)
			{
				if (appWindow.settingShown)
				{
					appWindow.DrawSettingsTS();
				}
			}
		}

		public void DrawBookmarks()
		{
			if (SettingsWindow.currentWindow != null)
			{
				SettingsWindow.currentWindow.BeginInvoke((MethodInvoker)(() => SettingsWindow.currentWindow.DrawApplist()));
			}

		}

		public static BoundHotkey hotkey1;
		public static BoundHotkey hotkey2;
		public static BoundHotkey hotkey3;
		public static BoundHotkey hotkey4;
		public static BoundHotkey hotkey5;

		public static bool SetHotKeys()
		{
			if (hotkey1 != null) HotKeyManager.UnregisterHotKey(hotkey1);
			if (hotkey2 != null) HotKeyManager.UnregisterHotKey(hotkey2);
			if (hotkey3 != null) HotKeyManager.UnregisterHotKey(hotkey3);
			if (hotkey4 != null) HotKeyManager.UnregisterHotKey(hotkey4);
			if (hotkey5 != null) HotKeyManager.UnregisterHotKey(hotkey5);

			hotkey1 = HotKeyManager.RegisterHotKey((Keys)Config.current.hotkey1);
			hotkey2 = HotKeyManager.RegisterHotKey((Keys)Config.current.hotkey2);
			hotkey3 = HotKeyManager.RegisterHotKey((Keys)Config.current.hotkey3);
			hotkey4 = HotKeyManager.RegisterHotKey((Keys)Config.current.hotkey4);
			hotkey5 = HotKeyManager.RegisterHotKey((Keys)Config.current.hotkey5);
			if (hotkey1 == null || hotkey2 == null || hotkey3 == null || hotkey4 == null || hotkey5 == null) return false;
			return true;
		}
	}

	static class Alt1BrowserExtensions
	{
		public static NisBrowser GetNisBrowser(this IWebBrowser browserControl)
		{
			Control p = browserControl as Control;
			if (p != null)
			{
				var dad = p.FindForm();
				if (dad != null)
				{
					var nis = dad as NisBrowser;
					if (nis != null) return nis;
				}
			}
			return null;
		}
	}
}
