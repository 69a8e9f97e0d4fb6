/*
 * Runs the program's startup on the first idle tick: it loads or resets config, records CPU
 * features, starts message fetching, loads OCR fonts and the skin, and starts window event hooks
 * and the tray icon. It then scans for game clients, binds the five quick-launch hotkeys and
 * starts update checks before raising Started. The same object keeps the list of open app windows,
 * filters it by bookmark and client, and shows, hides or redraws them.
 */
using CefSharp;
using CefSharp.WinForms;
using Microsoft.Win32;
using Newtonsoft.Json;
using Velrorel.Alt1.Properties;
using Velrorel.Alt1.Wpf;
using System;
using Squirrel;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Windows.Threading;
using System.Windows.Forms;
using Velrorel.Alt1.util;


namespace Velrorel.Alt1
{
    class Alt1ApplicationContext : ApplicationContext
    {
        /// <summary>
        /// Raised once LateStartup has finished.
        /// </summary>
        public static new event Action Started;

        /// <summary>
        /// Current registrations, replaced as a set by SetHotKeys; a field is null when its key
        /// could not be bound.
        /// </summary>
        public static BoundHotkey hotkey1;
        public static BoundHotkey hotkey2;
        public static BoundHotkey hotkey3;
        public static BoundHotkey hotkey4;
        public static BoundHotkey hotkey5;

        // Hotkey manager
        public HotKeyManager.HotkeyWindow messageWindow;


        /// <summary>
        /// True for one double-click interval after a left click on the tray icon; a second left
        /// click within that interval hides all windows.
        /// </summary>
        private bool clickingIcon = false;

        /// <summary>
        /// All open app windows; OpenNisWindow and CloseNisWindow keep this list and the toolbar
        /// app list in step.
        /// </summary>
        public List<NisWindow> nisWindows = new List<NisWindow>();
        public static bool started = false;
        /// <summary>
        /// Startup waits for the first Application.Idle, when the message loop is already running.
        /// </summary>
        public Alt1ApplicationContext()
        {
            Application.Idle += Startup;
        }

        /// <summary>
        /// Runs after config, skins and hooks are ready, so clients found by the scan can use them.
        /// </summary>
        public void LateStartup()
        {
            RsInstance.ScanWindowsForRs();

            HotKeyManager.HotKeyPressed += new EventHandler<HotKeyEventArgs>(HotkeyActivator.HotkeyPressed);

            if (!SetHotKeys())
            {
                IconManager.trayIcon.ShowBalloonTip(3000, "Failed to bind Alt1 hotkeys", "An other program might be using the hotkeys already, you can change the hotkeys in the settings menu.", ToolTipIcon.Info);
            }
            if (Config.current.checkUpdatesOnStart) Lib.Forget(SquirrelUpdateWindow.CheckForUpdateAsync(false));
            Lib.Forget(Config.current.UpdateVelrorelConfig());
            Started?.Invoke();
        }

        public void Startup(object sender, EventArgs e)
        {
            // Unsubscribed first so the handler runs only once, even though Idle fires repeatedly.
            Application.Idle -= Startup;
            Console.WriteLine("startup");
            // A failed load falls back to a reset config; if that fails too, the program exits.
            if (!Config.Load())
            {
                //try to save again with empty config
                if (!Config.ForceReset())
                {
                    MessageBox.Show("Invalid default config, please contact VelroRel admin.");
                    Program.ExitMain();
                    return;
                }
            }


            {
                var f = Alt1Native.CpuFeatures();

                // A config flag adds vector_disabled to the reported features.
                if (Config.current.disableCpuVectorAccelleration)
                {
                    f = f | Alt1Native.CpuFeatureFlags.vector_disabled;
                }

                Output.Log("cpu features:" + f.ToString());
                ErrorWindow.CpuFeatureString = f.ToString();
            }

            SystemEvents.PowerModeChanged += OnPowerChange; //fix for when sleep mode kills CEFlib


            //update config xml if our version changed
            if (Config.current.lastStartVersion != Constants.releaseInt && Config.current.lastStartVersion != 0)
            {
                Lib.Forget(SquirrelUpdateWindow.UpdateConfig(Config.current.lastStartVersion));
            }

            Config.current.lastStartVersion = Constants.releaseInt;
            Config.current.Invalidate();

            //start async fetching of messages
            Lib.Forget(MessageCentre.DownloadMessages(true));

            OCR.chatfont = OCR.ImportAAFont(Resources.fontchat);
            OCR.xpfont = OCR.ImportAAFont(Resources.fontxpcounter);
            OCR.chatmono = OCR.ImportAAFont(Resources.fontchatnoshadow);
            OCR.fonts = new Dictionary<String, OCR.AAFontImport>();
            OCR.fonts["chat"] = OCR.chatfont;
            OCR.fonts["xpcounter"] = OCR.xpfont;
            OCR.fonts["chatmono"] = OCR.chatmono;


            // Exits when no skins are detected, or when both the configured skin and the default
            // skin fail to apply.
            if (!SkinManager.DetectSkins() || !SkinManager.SetSkin(Config.current.skinId) && !SkinManager.SetSkin(Constants.defaultSkinId))
            {
                MessageBox.Show("Couldn't load the default skin set, your installation is incomplete.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Program.ExitMain();
                return;
            }

            WinApiPlug.InitEventDict();
            WinEventHook.Start();
            IconManager.StartUp();
            IconManager.trayIcon.MouseClick += trayIcon_Click;

            started = true;
            LateStartup();
        }

        public IEnumerable<NisBrowser> allAppWindows => nisWindows.Where(w => w is NisBrowser).Select(w => w as NisBrowser);
        public IEnumerable<NisBrowser> appWindows(RsInstance instance)
        {
            return appWindows(null, instance);
        }
        public IEnumerable<NisBrowser> appWindows(AppConfig app)
        {
            return appWindows(app, null);
        }
        /// <summary>
        /// A null app or inst means no filter on it. The query is lazy, so callers that close
        /// windows while iterating take a copy first.
        /// </summary>
        public IEnumerable<NisBrowser> appWindows(AppConfig app, RsInstance inst)
        {
            return nisWindows.Select(w => new { w, browser = w as NisBrowser }).Where(a => a.browser != null && (app == null || a.browser.appConfig == app) && (inst == null || a.browser.linkedRs == inst)).Select(a => a.browser);
        }

        private void OnPowerChange(object s, PowerModeChangedEventArgs e)
        {
            if (e.Mode == PowerModes.Resume)
            {
                foreach (var b in Config.current.bookmarks)
                {
                    if (b.statusDaemon != null) b.statusDaemon.Run();
                }
            }
        }

        private void trayIcon_Click(Object sender, MouseEventArgs e)
        {
            // A left click shows all windows and sets clickingIcon.
            if (e.Button == MouseButtons.Left)
            {
                if (clickingIcon)
                {
                    HideAllWindows();
                    clickingIcon = false;
                }
                else
                {
                    ShowAllWindows();
                    clickingIcon = true;
                    Lib.Delay(() => { clickingIcon = false; }, Constants.doubleClick);
                }
            }
        }

        public void ShowAllWindows()
        {
            foreach (var nisWindow in nisWindows)
            {
                nisWindow.SetVisibilityTS(true);
            }
        }

        public void HideAllWindows()
        {
            foreach (var nisWindow in nisWindows)
            {
                nisWindow.SetVisibilityTS(false);
            }
        }

        public void OpenNisWindow(NisWindow window)
        {
            nisWindows.Add(window);
#if WPF
            Alt1Toolbar.UpdateApplist();
#endif
        }

        public void CloseNisWindow(NisWindow window)
        {
            nisWindows.Remove(window);
#if WPF
            Alt1Toolbar.UpdateApplist();
#endif
        }

        public void DrawPermissions()
        {
            if (SettingsWindow.currentWindow != null) SettingsWindow.currentWindow.BeginInvoke(new MethodInvoker(SettingsWindow.currentWindow.DrawAppData));
            AppSettingsWindow.DrawAllWindows();

            foreach (var w in allAppWindows)
            {
                if (w.settingShown)
                    w.DrawSettingsTS();
            }
        }

        public void DrawBookmarks()
        {
            if (SettingsWindow.currentWindow != null) SettingsWindow.currentWindow.BeginInvoke(new MethodInvoker(SettingsWindow.currentWindow.DrawApplist));
        }

        /// <summary>
        /// Unregisters existing bindings before registering the five configured keys, so it can run
        /// again after settings change. Returns false if any key fails, and the other keys stay
        /// bound.
        /// </summary>
        public static bool SetHotKeys()
        {
            //register the app quick launch keys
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

            // A key set to None is not bound and is no failure.
            if (hotkey1 == null && Config.current.hotkey1 != 0 || hotkey2 == null && Config.current.hotkey2 != 0 || hotkey3 == null && Config.current.hotkey3 != 0
                || hotkey4 == null && Config.current.hotkey4 != 0 || hotkey5 == null && Config.current.hotkey5 != 0)
            {
                return false;
            }
            return true;
        }


    }
}
