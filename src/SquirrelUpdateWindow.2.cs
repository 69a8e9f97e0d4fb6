using Microsoft.Win32;
using NuGet;
using Squirrel;
using Squirrel.Shell;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
    public class SquirrelUpdateWindow : Form
    {
        public static bool isInstalled = false;
        public static bool showCheckResult = false;
        public static SquirrelUpdateWindow currentWindow;
        public static string installPath;
        public static SemanticVersion version;
        public static ReleaseEntry newestExe;
        private static bool shortcutsinvalidated = false;

        static public void StartupArgCheck()
        {
            bool shutdown = false;
            try
            {
                using (UpdateManager mgr = new UpdateManager(Constants.releaseUrl, null))
                {
                    isInstalled = true;
                    installPath = mgr.RootAppDirectory + "\\";
                    Program.filePath = installPath;
                    version = mgr.CurrentlyInstalledVersion();
                    Output.Log("Installed by squirrel, alt1 version: " + mgr.CurrentlyInstalledVersion().Version.ToString());
                    SquirrelAwareApp.HandleEvents(
                        v => {
                            InstallThisVersion(mgr, true);
                            Config.current.updateTrack = DetermineUpdateTrack();
                            shutdown = true;
                        },
                        v => {
                            InstallThisVersion(mgr);
                            shutdown = true;
                        },
                        v =>
                        {
                            shutdown = true;
                        },
                        v => {
                            UnInstall(mgr);
                            WarnIfRsRestartNeeded();
                            shutdown = true;
                        },
                        () => {
                            var firstrun = new FirstRun();
                            firstrun.Show();
                        }, null);
                }
            }
            catch
            {
                isInstalled = false;
                Output.Log("Not installed by squirrel");
            }

            if (shutdown)
            {
                Environment.Exit(0);
            }
        }

        static public SquirrelUpdateTrack DetermineUpdateTrack()
        {
            bool foundav = false;
            ManagementObjectSearcher win32avs = new ManagementObjectSearcher("root\\SecurityCenter2", "SELECT * FROM AntiVirusProduct");
            foreach (ManagementObject win32av in win32avs.Get())
            {
                if (Regex.Match((string)win32av["displayName"], @"\bAVG\b|\bAvast\b", RegexOptions.IgnoreCase).Success)
                {
                    foundav = true;
                }
            }
            return foundav ? SquirrelUpdateTrack.Slow : SquirrelUpdateTrack.Normal;
        }

        static public void InstallThisVersion(UpdateManager mgr, bool isIninitial = false)
        {
            if (mgr != null)
            {
                mgr.CreateShortcutForThisExe();
                Output.Log("Shortcuts refs updated");
            }

            if (isIninitial || GetRunOnStart(true))
            {
                SetRunOnStart(true);
                Output.Log("Runonstart ref updated");
            }

            if (isIninitial || GetSchemeInstalled())
            {
                SetScheme(true);
                Output.Log("Alt1 scheme ref updated");
            }

            Config.current.Invalidate();
        }

        // this is a modified version of the unchanged squirrel countervpart which doesnt properly update shortcuts (probably due to a bug in WshShell)
        static public void ForceCreateShortcutForThisExe(UpdateManager mgr)
        {
            mgr.CreateShortcutsForExecutable(Path.GetFileName(Assembly.GetEntryAssembly().Location), ShortcutLocation.Desktop | ShortcutLocation.StartMenu, false, null, null);
        }

        static public void UnInstall(UpdateManager mgr)
        {
            if (mgr != null)
            {
                mgr.RemoveShortcutForThisExe();
            }

            SetRunOnStart(false);
            SetScheme(false);
            FixAppShortcuts(true);
        }

        static public async Task UpdateConfig(int oldversion)
        {
            if (oldversion < 1004006)
            {
                foreach (AppConfig app in Config.current.bookmarks)
                {
                    if (app.activatorObjects.Count == 0)
                    {
                        foreach (string activ in app.activators)
                        {
                            AppActivator activator = new AppActivator();
                            activator.activator = activ;
                            activator.fromConfig = false;
                            activator.legacy = true;
                            app.activatorObjects.Add(activator);
                        }

                        app.activators.Clear();
                    }
                }

                Config.current.MessageLastCheck = Lib.TimeJs(Config.current.MessageLastCheck);

                await Alt1Commands.InstallDefaultApps();
            }
        }

        static public bool isDllfilesLocked()
        {
            var basePath = AppDomain.CurrentDomain.BaseDirectory;
            bool islocked32 = Lib.IsFileLocked(new FileInfo(basePath + "InjectDLL32.dll"));
            bool islocked64 = Lib.IsFileLocked(new FileInfo(basePath + "InjectDLL64.dll"));
            return islocked32 || islocked64;
        }

        static public void WarnIfRsRestartNeeded()
        {
            if (isDllfilesLocked())
            {
                var rr = MessageBox.Show("Please close Runescape to complete the uninstall. This can be ignored if you're not reinstalling.", "Alt1 Toolkit", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
                Output.Log(rr);
                if (rr == DialogResult.Retry && isDllfilesLocked())
                {
                    MessageBox.Show("Failed to complete cleanup, you will have to close Runescape and/or reboot before reinstalling.", "Alt1 Toolkit", MessageBoxButtons.OK);
                }
            }
        }

        static public async Task CheckForUpdateAsync(bool showResult = false)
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
            using (UpdateManager mgr = new UpdateManager(Constants.releaseUrl+"/"+Config.current.updateTrack.ToString(), null))
            {
                var updateInfo = await mgr.CheckForUpdate();
                if (updateInfo.ReleasesToApply.Count > 0)
                {
                    newestExe = updateInfo.ReleasesToApply.OrderBy(x => x.Version).Last();
                    ShowWindow();
                }
                else
                {
                    if (showResult)
                    {
                        IconManager.trayIcon.ShowBalloonTip(3000, "No updates found", "You're running the latest version of Alt1. (" + Constants.releaseString + ")", ToolTipIcon.Info);
                    }
                }
            }

            Output.Log("update check done");
        }

        static public async Task UpdateAsync()
        {
            using (UpdateManager mgr = new UpdateManager(Constants.releaseUrl + "/" + Config.current.updateTrack.ToString(), null))
            {
                await mgr.UpdateApp(UpdateProgress);
            }
            UpdateCompleted();
        }

        static public void UpdateProgress(int p)
        {
            Output.Log("update progress: " + p.ToString());
            var window = currentWindow;
            if (window != null && window.IsHandleCreated)
            {
                window.BeginInvoke(new Action(() =>
                {
                    window.updateProgress.Value = p;
                }));
            }
        }

        static public void UpdateCompleted()
        {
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

        static public void ShowWindow()
        {
            if (currentWindow != null)
            {
                currentWindow.BeginInvoke(new Action(() =>
                {
                    currentWindow.Activate();
                }));
            }
            else
            {
                currentWindow = new SquirrelUpdateWindow();
            }
        }

        public SquirrelUpdateWindow()
        {
            this.FormClosing += delegate (object s, FormClosingEventArgs e)
            {
                currentWindow = null;
            };

            InitializeComponent();

            browser = new CefSharp.WinForms.ChromiumWebBrowser(Constants.messageUrl + "?alt1&noside&tags=alt1release&version=" + Constants.releaseString);
            browser.Dock = DockStyle.Fill;
            browserPanel.Controls.Add(browser);
            Show();
        }
        private void updateLaterButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void updateNowButton_Click(object sender, EventArgs e)
        {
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
            Process.Start(Constants.messageUrl + "?tags=alt1release&version=" + Constants.releaseString);
        }

        public static bool SetRunOnStart(bool runOnStart)
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
            if (key == null) return false;
            if (runOnStart)
            {
                key.SetValue("VelroRel Alt1", '"' + Application.ExecutablePath + '"');
            }
            else
            {
                key.DeleteValue("VelroRel Alt1", false);
            }

            if(Config.current!=null)
            {
                Config.current.runOnStartup = runOnStart;
            }
            return true;
        }

        public static bool GetRunOnStart(bool anyVersion = false)
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", false);
            if (key == null) return false;

            string value = key.GetValue("VelroRel Alt1", "") as string;
            bool found = false;
            if (string.IsNullOrEmpty(value))
            {
                found = false;
            }
            else if (!anyVersion && value.ToLower() != ('"' + Application.ExecutablePath + '"').ToLower())
            {
                found = false;
            }
            else
            {
                found = true;
            }

            if (Config.current != null)
            {
                Config.current.runOnStartup = found;
            }

            return found;
        }

        public static bool GetSchemeInstalled()
        {
            bool installed = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\classes", true)?.OpenSubKey(Constants.schemeName) != null;
            if (Config.current != null)
            {
                Config.current.schemeInstalled = installed;
            }
            return installed;
        }

        public static bool SetScheme(bool enable)
        {
            bool installed = Config.current != null && Config.current.schemeInstalled;
            try
            {
                RegistryKey classes = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\classes", true);
                if (enable)
                {
                    var key = classes.CreateSubKey(Constants.schemeName);
                    key.SetValue("", "Alt1");
                    key.SetValue("URL Protocol", "");
                    key.CreateSubKey("DefaultIcon").SetValue("", Application.ExecutablePath);
                    key.CreateSubKey("shell").CreateSubKey("open").CreateSubKey("command").SetValue("", ('"' + Application.ExecutablePath + '"') + " \"protocolurl=%1\"");
                    installed = true;
                }
                else
                {
                    classes.DeleteSubKeyTree(Constants.schemeName, false);
                    installed = false;
                }
            }
            catch (Exception e)
            {
                Output.Log("failed to toggle registry setting for alt1 url protocol: " + e.Message);
            }

            if (Config.current != null)
            {
                Config.current.schemeInstalled = installed;
            }
            return installed;
        }

        public static void InvalidateShortcuts()
        {
            if (shortcutsinvalidated)
            {
                return;
            }

            shortcutsinvalidated = true;
            Lib.Delay(() =>
            {
                shortcutsinvalidated = false;
                FixAppShortcuts();
            }, 1000, 1);
        }

        public static void FixAppShortcuts(bool removeAll = false)
        {
            const string mainShortcutName = "Alt1 Toolkit";

            //ensure app shortcuts
            Output.Log("Starting app .lnk shortcuts check");
            var appsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "Programs", "VelroRel");
            if (!Directory.Exists(appsFolder))
            {
                Output.Log("Failed to find start menu folder while updating app links");
                return;
            }

            List<appShortCutData> shortcuts = new List<appShortCutData>();

            string exepath = Assembly.GetEntryAssembly().Location ?? "";
            if (!removeAll && Config.current.startmenuAppShortcuts)
            {
                foreach (AppConfig app in Config.current.bookmarks)
                {
                    if (!app.isApp || app.appName == mainShortcutName)
                        continue;


                    string safename = "Alt1 - " + app.appName;
                    {
                        var invalid = Path.GetInvalidFileNameChars();
                        safename = string.Join("_", safename.Split(invalid, StringSplitOptions.RemoveEmptyEntries));
                    }

                    var data = new appShortCutData();
                    data.args = "protocolurl=" + "alt1://openapp/" + Uri.EscapeUriString(app.bookmarkUrl);
                    var basename = appsFolder + "\\" + safename;
                    data.filename = basename + ".lnk";
                    data.iconUrl = basename + ".ico";
                    data.description = app.description;
                    data.name = app.appName;
                    data.icon = app.icon;

                    bool isduplicate = false;
                    foreach (appShortCutData item in shortcuts)
                    {
                        if (item.filename == data.filename)
                        {
                            isduplicate = true;
                            break;
                        }
                    }

                    if(!isduplicate)
                    {
                        shortcuts.Add(data);
                    }
                }
            }


            try
            {
                foreach (string path in Directory.EnumerateFiles(appsFolder))
                {
                    if (Path.GetFileNameWithoutExtension(path) == mainShortcutName || Path.GetExtension(path) != ".lnk")
                    {
                        continue;
                    }

                    using (ShellLink link = new ShellLink(path))
                    {
                        bool found = false;
                        foreach (appShortCutData data in shortcuts)
                        {
                            if (
                                data.filename == path
                                && data.args == link.Arguments
                                && data.description == link.Description
                                && exepath == link.Target
                                && Program.exePath == link.WorkingDirectory
                            )
                            {
                                found = true;
                                shortcuts.Remove(data);
                                break;
                            }
                        }

                        if (!found)
                        {
                            File.Delete(path);
                            Output.Log("App shortcut removed: " + Path.GetFileName(path));
                        }
                    }
                }

                foreach (appShortCutData data in shortcuts)
                {
                    using (ShellLink link = new ShellLink())
                    {
                        var icon = ImageCache.Base64ToImage(data.icon, 32, 32);
                        if (icon != null)
                        {
                            var fs = new FileStream(data.iconUrl, FileMode.Create);
                            ImageCache.ImgToIconStream(fs, icon);
                            fs.Close();
                            icon.Dispose();
                        }

                        link.Target = exepath;
                        link.Arguments = data.args;
                        link.WorkingDirectory = Program.exePath;
                        link.Description = data.description;
                        link.DisplayMode = ShellLink.LinkDisplayMode.edmNormal;
                        link.IconPath = data.iconUrl;
                        link.Save(data.filename);

                        Output.Log("App shortcut added for: " + data.name);
                    }
                }
            }
            catch (Exception e)
            {
                Output.Log("error while updating start menu shortcuts: " + e.Message);
            }
        }

        private class appShortCutData
        {
            public string filename;
            public string args;
            public string description;
            public string name;
            public string icon;
            public string iconUrl;
        }





        #region view/gui stuff, not so very important

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public CefSharp.WinForms.ChromiumWebBrowser browser;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.browserPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.updateLaterButton = new System.Windows.Forms.Button();
            this.restartButton = new System.Windows.Forms.Button();
            this.updateNowButton = new System.Windows.Forms.Button();
            this.updateProgress = new System.Windows.Forms.ProgressBar();
            this.cancelButton = new System.Windows.Forms.Button();
            this.browserLink = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // browserPanel
            // 
            this.browserPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.browserPanel.Location = new System.Drawing.Point(15, 34);
            this.browserPanel.Name = "browserPanel";
            this.browserPanel.Size = new System.Drawing.Size(357, 307);
            this.browserPanel.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(203, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "An update for the Alt1 Toolkit is available.";
            // 
            // updateLaterButton
            // 
            this.updateLaterButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.updateLaterButton.Location = new System.Drawing.Point(106, 376);
            this.updateLaterButton.Name = "updateLaterButton";
            this.updateLaterButton.Size = new System.Drawing.Size(85, 23);
            this.updateLaterButton.TabIndex = 4;
            this.updateLaterButton.Text = "Ignore";
            this.updateLaterButton.UseVisualStyleBackColor = true;
            this.updateLaterButton.Click += new System.EventHandler(this.updateLaterButton_Click);
            // 
            // restartButton
            // 
            this.restartButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.restartButton.Enabled = false;
            this.restartButton.Location = new System.Drawing.Point(287, 376);
            this.restartButton.Name = "restartButton";
            this.restartButton.Size = new System.Drawing.Size(85, 23);
            this.restartButton.TabIndex = 6;
            this.restartButton.Text = "Restart Alt1";
            this.restartButton.UseVisualStyleBackColor = true;
            this.restartButton.Click += new System.EventHandler(this.restartButton_Click);
            // 
            // updateNowButton
            // 
            this.updateNowButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.updateNowButton.Location = new System.Drawing.Point(15, 376);
            this.updateNowButton.Name = "updateNowButton";
            this.updateNowButton.Size = new System.Drawing.Size(85, 23);
            this.updateNowButton.TabIndex = 3;
            this.updateNowButton.Text = "Update";
            this.updateNowButton.UseVisualStyleBackColor = true;
            this.updateNowButton.Click += new System.EventHandler(this.updateNowButton_Click);
            // 
            // updateProgress
            // 
            this.updateProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.updateProgress.Location = new System.Drawing.Point(15, 347);
            this.updateProgress.Name = "updateProgress";
            this.updateProgress.Size = new System.Drawing.Size(357, 23);
            this.updateProgress.Step = 1;
            this.updateProgress.TabIndex = 6;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Enabled = false;
            this.cancelButton.Location = new System.Drawing.Point(196, 376);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(85, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // browserLink
            // 
            this.browserLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.browserLink.AutoSize = true;
            this.browserLink.Location = new System.Drawing.Point(287, 9);
            this.browserLink.Name = "browserLink";
            this.browserLink.Size = new System.Drawing.Size(85, 13);
            this.browserLink.TabIndex = 1;
            this.browserLink.TabStop = true;
            this.browserLink.Text = "Show in browser";
            this.browserLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.browserLink_LinkClicked);
            // 
            // SquirrelUpdateWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 411);
            this.Controls.Add(this.browserLink);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.updateProgress);
            this.Controls.Add(this.updateNowButton);
            this.Controls.Add(this.restartButton);
            this.Controls.Add(this.updateLaterButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.browserPanel);
            this.Icon = global::Velrorel.Alt1.Properties.Resources.icon;
            this.MinimumSize = new System.Drawing.Size(400, 410);
            this.Name = "SquirrelUpdateWindow";
            this.Text = "Update Alt1 Toolkit?";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Panel browserPanel;
        private Label label1;
        private Button updateLaterButton;
        private Button restartButton;
        private Button updateNowButton;
        private ProgressBar updateProgress;

        #endregion

        private Button cancelButton;
        private LinkLabel browserLink;
    }
}
