using Velrorel.Alt1.WindowCapture;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Velrorel.Alt1
{
    public class SettingsWindow : Form
    {
        BookmarkFolder currentFolder = Config.current.rootfolder;
        public AppConfig selectedApp = null;
        String selectedPreset = "";
        IntPtr selectedHwnd = IntPtr.Zero;
        Alt1ApplicationContext appcontext;
        public static SettingsWindow currentWindow = null;
        bool drawing = false;

        public SettingsWindow()
        {
            appcontext = Program.context;

            InitializeComponent();

            settingsColumn.Tag = "Settings";
            deleteColumn.Tag = "Delete";
            openAppColumn.Tag = "Open";


            alt1VersionLabel.Text = Constants.releaseString + (SquirrelUpdateWindow.isInstalled ? "" : " (standalone)");

            chromiumVersionLabel.Text = CefSharp.Cef.ChromiumVersion;

            var cpufeat = Alt1Native.CpuFeatures();
            if (Config.current.disableCpuVectorAccelleration) cpufeat |= Alt1Native.CpuFeatureFlags.vector_disabled;
            string featMethod = "software";
            if (cpufeat.HasFlag(Alt1Native.CpuFeatureFlags.vector_disabled)) featMethod = "disabled";
            else if (cpufeat.HasFlag(Alt1Native.CpuFeatureFlags.using_mm256)) featMethod = "AVX256";
            else if (cpufeat.HasFlag(Alt1Native.CpuFeatureFlags.using_mm128)) featMethod = "SSE128";
            cpuFeatureLabel.Text = featMethod;
            toolTip1.SetToolTip(cpuFeatureLabel, "CPU capabilities: " + cpufeat.ToString());

            SquirrelUpdateWindow.GetRunOnStart(false);
            SquirrelUpdateWindow.GetSchemeInstalled();

            this.FormClosed += (sender, e) =>
            {
                SettingsWindow.currentWindow = null;
                Config.current.Invalidate();
            };

            titlebarCheckbox.Click += (sender, e) =>
            {
                Config.current.defaultLayout = titlebarCheckbox.Checked ? NisWindowLayout.WithTitle : NisWindowLayout.OnlyApp;
            };

            skinDropDown.SelectionChangeCommitted += (sender, e) =>
            {
                string id = skinDropDown.SelectedItem.ToString();
                if (!SkinManager.SetSkin(id))
                {
                    IconManager.trayIcon.ShowBalloonTip(2000, "Failed to load skin",
                        "An error occured while loading this skin. Some files might be missing.", ToolTipIcon.Warning);
                    DrawNisSettings();
                    return;
                }
                IconManager.trayIcon.ShowBalloonTip(2000, "Skin changed to '" + id + "'",
                    "Reload any open apps to update their skins.", ToolTipIcon.None);
            };

            skinFolderButton.Click += (sender, e) =>
            {
                System.Diagnostics.Process.Start("explorer.exe", SkinManager.skinFolder);
            };

            snapResizeCheckBox.Click += (sender, e) =>
            {
                Config.current.snapResize = snapResizeCheckBox.Checked;
            };

            allowPinCheckbox.Click += (sender, e) =>
            {
                Config.current.allowPinning = allowPinCheckbox.Checked;
                appcontext.DrawPermissions();
            };

            rightclickCheckbox.Click += (sender, e) =>
            {
                Config.current.rightclickDetect = rightclickCheckbox.Checked;
            };

            toolbarCheckbox.Click += (sender, e) =>
            {
                Config.current.showToolbar = toolbarCheckbox.Checked;
                Wpf.Alt1Toolbar.FixState();
            };

            toolbarStyleCheckbox.Click += (sender, e) =>
            {
                Config.current.toolbarStyle = toolbarStyleCheckbox.Checked
                    ? Wpf.ToolbarStyle.Transparent : Wpf.ToolbarStyle.Menu;
                Wpf.Alt1Toolbar.SetStyleTS();
            };

            presetNameTextBox.KeyPress += (sender, e) =>
            {
                if (e.KeyChar == '\r')
                {
                    ChangePresetNameButton.PerformClick();
                    e.Handled = true;
                }

            };

            newPresetButton.Click += (sender, e) =>
            {
                selectedPreset = Config.current.NewPreset();
                DrawPresets();
            };

            ChangePresetNameButton.Click += (sender, e) =>
            {
                if (presetNameTextBox.Text == "") return;
                String oldname = selectedPreset;
                selectedPreset = presetNameTextBox.Text;
                Config.current.ChangePresetName(oldname, selectedPreset);
            };

            deletePresetButton.Click += (sender, e) =>
            {
                Config.current.DeletePreset(selectedPreset);
                DrawPresets();
            };


            loadPresetButton.Click += (sender, e) =>
            {
                Config.current.LoadPreset(selectedPreset);
            };

            savePresetButton.Click += (sender, e) => {
                Config.current.SavePreset(selectedPreset);
            };

            presetList.Click += (s, e) =>
            {
                selectedPreset = (String)presetList.SelectedItem;
                DrawPresets();
            };

            presetLinkDropdown.SelectionChangeCommitted += (s, e) =>
            {
                if (selectedPreset != null && Config.current.presets.ContainsKey(selectedPreset))
                {
                    Config.current.presets[selectedPreset].activator = presetLinkDropdown.Text;
                    Config.current.Invalidate();
                }
            };

            pixelAccessCheckBox.Click += (sender, e) =>
            {
                if (selectedApp == null) return;
                selectedApp.GetHostConfig().SetPermission(BoundObject.Permission.Pixel, pixelAccessCheckBox.Checked);
            };

            pixelEventsCheckBox.Click += (sender, e) =>
            {
                if (selectedApp == null) return;
                selectedApp.GetHostConfig().SetPermission(BoundObject.Permission.Gamestate, pixelEventsCheckBox.Checked);
            };

            tooltipCheckBox.Click += (sender, e) =>
            {
                if (selectedApp == null) return;
                selectedApp.GetHostConfig().SetPermission(BoundObject.Permission.Overlay, tooltipCheckBox.Checked);
            };

            addressbarCheckBox.Click += (sender, e) =>
            {
                if (selectedApp == null) return;
                selectedApp.showAddress = addressbarCheckBox.Checked;
            };

            pinnedCheckbox.Click += (sender, e) =>
            {
                if (selectedApp == null) return;
                selectedApp.pinned = pinnedCheckbox.Checked;
            };

            installedAppsTable.CurrentCellChanged += (sender, e) =>
            {
                DrawAppData();
            };

            installedAppsTable.CellClick += installedAppsTable_CellClick;
            installedAppsTable.UserDeletedRow += installedAppsTable_UserDeletedRow;
            installedAppsTable.rowOrderChanged += InstalledAppsTable_rowOrderChanged;
            installedAppsTable.CellDoubleClick += InstalledAppsTable_CellDoubleClick;

            addMissingAppsButton.Click += (s, e) =>
            {
                Lib.Forget(Alt1Commands.InstallDefaultApps());
            };

            playerComboBox.SelectionChangeCommitted += (sender, e) =>
            {
                AppConfig app = (AppConfig)((DropDownItem)playerComboBox.SelectedItem).value;
                Config.current.MakeMainHandler(app, "player");
            };

            objectComboBox.SelectionChangeCommitted += (sender, e) =>
            {
                AppConfig app = (AppConfig)((DropDownItem)objectComboBox.SelectedItem).value;
                Config.current.MakeMainHandler(app, "object");
            };

            runOnStartCheckBox.Click += (sender, e) =>
            {
                SquirrelUpdateWindow.SetRunOnStart(runOnStartCheckBox.Checked);
                runOnStartCheckBox.Checked = Config.current.runOnStartup;
            };

            schemeCheckbox.Click += (s, e) =>
            {
                SquirrelUpdateWindow.SetScheme(schemeCheckbox.Checked);
                schemeCheckbox.Checked = Config.current.schemeInstalled;
            };

            shortcutsCheckbox.Click += (s, e) =>
            {
                Config.current.startmenuAppShortcuts = shortcutsCheckbox.Checked;
                SquirrelUpdateWindow.FixAppShortcuts(false);
            };

            updateonstartCheckBox.Click += (sender, e) =>
            {
                Config.current.checkUpdatesOnStart = updateonstartCheckBox.Checked;
                this.delayUpdateCheckbox.Enabled = Config.current.checkUpdatesOnStart;
                Config.current.Invalidate();
            };

            delayUpdateCheckbox.Click += (sender, e) =>
            {
                Config.current.updateTrack = delayUpdateCheckbox.Checked ? SquirrelUpdateTrack.Slow : SquirrelUpdateTrack.Stable;
                Config.current.Invalidate();
            };

            updateButton.Click += (sender, e) =>
            {
                Lib.Forget(SquirrelUpdateWindow.CheckForUpdateAsync(true));
            };

            openMessagesButton.Click += (sender, e) =>
            {
                menus.NewsWindow.Create();
            };

            advancedSettingsButton.Click += (sender, e) =>
            {
                SettingsAdvanced.ShowWindow();
            };

            viewLogButton.Click += (sender, e) =>
            {
                Output.Create();
            };

            imgSaveLocalCheckbox.Click += (sender, e) =>
            {
                Config.current.imgSaveLocal = imgSaveLocalCheckbox.Checked;
            };

            imgChangeFolder.Click += imgChangeFolder_Click;

            imgOpenFolder.Click += (sender, e) =>
            {
                System.Diagnostics.Process.Start(Config.current.imgSaveDirectory);
            };

            imgClipboardCheckbox.Click += (sender, e) =>
            {
                Config.current.imgPasteClipboard = imgClipboardCheckbox.Checked;
            };

            imgJpgCheckbox.Click += (sender, e) =>
            {
                Config.current.imgSaveJpg = imgJpgCheckbox.Checked;
            };

            hotkeySelector1.callback = (keys) =>
            {
                Alt1ApplicationContext.hotkey1 = keys;
                Config.current.hotkey1 = (int)(keys == null ? Keys.None : keys.keys);
                Config.current.Invalidate();
            };

            hotkeySelector2.callback = (keys) =>
            {
                Alt1ApplicationContext.hotkey2 = keys;
                Config.current.hotkey2 = (int)(keys == null ? Keys.None : keys.keys);
                Config.current.Invalidate();
            };

            hotkeySelector3.callback = (keys) =>
            {
                Alt1ApplicationContext.hotkey3 = keys;
                Config.current.hotkey3 = (int)(keys == null ? Keys.None : keys.keys);
                Config.current.Invalidate();
            };

            hotkeySelector4.callback = (keys) =>
            {
                Alt1ApplicationContext.hotkey4 = keys;
                Config.current.hotkey4 = (int)(keys == null ? Keys.None : keys.keys);
                Config.current.Invalidate();
            };

            hotkeySelector5.callback = (keys) =>
            {
                Alt1ApplicationContext.hotkey5 = keys;
                Config.current.hotkey5 = (int)(keys == null ? Keys.None : keys.keys);
                Config.current.Invalidate();
            };

            linkedWindowMulti.MouseDown += LinkedWindowMulti_MouseDown;
            linkedWindowMulti.ItemCheck += LinkedWindowMulti_ItemCheck;

            captureScalingCheckbox.Click += (s, e) =>
            {
                Config.current.overrideScale = captureScalingCheckbox.Checked ? +1 : -1;
                RsInstance.SetScaleAll(forced: true);
            };

            compatAutoCheckbox.Click += (s, e) =>
            {
                Config.current.compatibleAutoToggle = compatAutoCheckbox.Checked;
                Config.current.Invalidate();
            };

            this.CaptureTestPanel.Click += (s, e) =>
            {
                this.DrawCapture();
            };

            radioDesktop.Tag = CaptureMethod.Desktop;
            radioDesktop.Click += CaptureChanged;
            radioDirectX.Tag = CaptureMethod.DirectX;
            radioDirectX.Click += CaptureChanged;
            radioOpenGL.Tag = CaptureMethod.OpenGL;
            radioOpenGL.Click += CaptureChanged;

            moreinfoLabel.Click += (s, e) => Lib.OpenBrowser(Constants.httpOrigin + "/help_alt1_capture");

            {
                // refresh stuffs every half second if on capture settings page because somes settings have an immediate effect
                var captTimer = new System.Windows.Forms.Timer();
                captTimer.Tick += (s, e) =>
                {
                    if (this.tabControl.SelectedTab == this.tabCapture) this.DrawCapture();
                };

                captTimer.Interval = 500;
                captTimer.Start();
                FormClosing += (s, e) => captTimer.Stop();
                this.tabControl.Selected += (s, e) =>
                {
                    if (this.tabControl.SelectedTab == this.tabCapture) this.DrawCapture();
                };
            }

            var pi = typeof(Panel).GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty);
            pi.SetValue(CaptureTestPanel, true, null);

            DrawAll();
        }


        long ignoreLinkedWndToggle = 0;

        private void LinkedWindowMulti_MouseDown(object sender, MouseEventArgs e)
        {
            var CHECKBOX_WIDTH = 18; // coordinate of checkbox edge
            if (e.Button == MouseButtons.Left && e.X > CHECKBOX_WIDTH)
            {
                ignoreLinkedWndToggle = Lib.TimeJs() + 500;
            }
        }


        private void LinkedWindowMulti_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            DrawCapture();

            if (ignoreLinkedWndToggle > Lib.TimeJs())
            {
                e.NewValue = e.CurrentValue;
                return;
            }

            LinkableWindow wnd = (LinkableWindow)linkedWindowMulti.Items[e.Index];
            var isnewchecked = e.NewValue == CheckState.Checked;

            if (RsInstance.IsLinkedHwnd(wnd.hwnd) == isnewchecked) return;

            if (isnewchecked)
                RsInstance.AddRsInstance(wnd.hwnd);
            else
                RsInstance.RemoveRsInstance(wnd.hwnd);

        }

        private void CaptureChanged(object s, EventArgs e)
        {
            RadioButton btn = s as RadioButton;
            if (!btn.Checked) return;

            CaptureMethod method = (CaptureMethod)btn.Tag;

            RsInstance rs = null;
            if (!RsInstance.instances.TryGetValue(this.selectedHwnd, out rs))
                rs = RsInstance.Default;

            if (rs != null) rs.capturer.SetMethod(method);

            this.DrawCapture();
        }

        private void InstalledAppsTable_rowOrderChanged(int arg1, int arg2)
        {
            List<BookmarkFolder> children = currentFolder.GetChildren().ToList();
            BookmarkFolder parent = currentFolder.GetParent();
            if (parent != null)
            {
                children.Insert(0, parent);
            }

            List<AppConfig> bookmarks = currentFolder.GetBookmarks().ToList();
            if (arg1 >= children.Count && arg2 >= children.Count && arg1 - children.Count < bookmarks.Count)
            {
                AppConfig mov = bookmarks[arg1 - children.Count];
                AppConfig rem = bookmarks[arg2 - children.Count];
                int move2 = Config.current.bookmarks.IndexOf(rem);
                Config.current.bookmarks.Remove(mov);
                Config.current.bookmarks.Insert(move2, mov);
                selectedApp = mov;
            }

            if (arg2 < children.Count && arg1 >= children.Count)
            {
                AppConfig mov = bookmarks[arg1 - children.Count];
                BookmarkFolder folder = children[arg2];
                mov.folder = folder;
            }

            DrawApplist();
            DrawAppData();
        }

        private void imgChangeFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog saveDir = new FolderBrowserDialog();
            saveDir.SelectedPath = Config.current.imgSaveDirectory;
            saveDir.Description = "Select the folder to save alt+2 image whenever you make them.";
            if (saveDir.ShowDialog() == DialogResult.OK)
            {
                Config.current.imgSaveDirectory = saveDir.SelectedPath;
                DrawImageSettings();
            }
        }

        static ImageBuffer homeporticon = ScreenReader.BitmapToByteArray(Properties.Resources.matchhomeport);

        public void DrawAll()
        {
            DrawNisSettings();
            DrawPresets();
            DrawApplist();
            DrawAppData();
            DrawImageSettings();
            DrawOther();
            hotkeySelector1.key = (Keys)Config.current.hotkey1;
            hotkeySelector2.key = (Keys)Config.current.hotkey2;
            hotkeySelector3.key = (Keys)Config.current.hotkey3;
            hotkeySelector4.key = (Keys)Config.current.hotkey4;
            hotkeySelector5.key = (Keys)Config.current.hotkey5;
            hotkeySelector1.binding = Alt1ApplicationContext.hotkey1;
            hotkeySelector2.binding = Alt1ApplicationContext.hotkey2;
            hotkeySelector3.binding = Alt1ApplicationContext.hotkey3;
            hotkeySelector4.binding = Alt1ApplicationContext.hotkey4;
            hotkeySelector5.binding = Alt1ApplicationContext.hotkey5;
        }

        public void DrawOther()
        {
            runOnStartCheckBox.Checked = Config.current.runOnStartup;
            schemeCheckbox.Checked = Config.current.schemeInstalled;
            shortcutsCheckbox.Checked = Config.current.startmenuAppShortcuts;
            updateonstartCheckBox.Checked = SquirrelUpdateWindow.isInstalled && Config.current.checkUpdatesOnStart;
            updateonstartCheckBox.Enabled = SquirrelUpdateWindow.isInstalled;
            updateButton.Enabled = SquirrelUpdateWindow.isInstalled;
            delayUpdateCheckbox.Checked = Config.current.updateTrack == SquirrelUpdateTrack.Slow;
            delayUpdateCheckbox.Enabled = SquirrelUpdateWindow.isInstalled && Config.current.checkUpdatesOnStart;
            snapResizeCheckBox.Checked = Config.current.snapResize;
            allowPinCheckbox.Checked = Config.current.allowPinning;
            toolbarCheckbox.Checked = Config.current.showToolbar;
            toolbarStyleCheckbox.Checked = Config.current.toolbarStyle == Wpf.ToolbarStyle.Transparent;

            rightclickCheckbox.Checked = Config.current.rightclickDetect && Config.current.captureMethod != CaptureMethod.Desktop;
            rightclickCheckbox.Enabled = Config.current.captureMethod != CaptureMethod.Desktop;
        }

        private void installedAppsTable_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            AppConfig app = (e.Row.Tag as AppConfig);
            BookmarkFolder folder = (e.Row.Tag as BookmarkFolder);
            if (app != null)
                DeleteApp(app);

            if (folder != null)
            {
                Config.current.RemoveFolder(folder);
                DrawAppData();
            }
        }

        private void InstalledAppsTable_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1) return;
            var tag = installedAppsTable.Rows[e.RowIndex].Tag;
            BookmarkFolder folder = (tag as BookmarkFolder);
            if (folder != null)
                BrowseFolder(folder);
        }

        private void installedAppsTable_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1) return;
            var tag = installedAppsTable.Rows[e.RowIndex].Tag;
            AppConfig app = (tag as AppConfig);
            BookmarkFolder folder = (tag as BookmarkFolder);

            if ((string)installedAppsTable.Columns[e.ColumnIndex].Tag == "Settings")
            {
                if (app != null)
                    AppSettingsWindow.ShowSettings(app);
            }

            if ((string)installedAppsTable.Columns[e.ColumnIndex].Tag == "Delete")
            {
                if (app != null)
                    DeleteApp(app);
                if (folder != null)
                {
                    Config.current.RemoveFolder(folder);
                    this.DrawApplist();
                }
            }

            if ((string)installedAppsTable.Columns[e.ColumnIndex].Tag == "Open")
            {
                if (app != null)
                    OpenApp(app);
                if (folder != null)
                    BrowseFolder(folder);
            }
        }

        public void BrowseFolder(BookmarkFolder folder)
        {
            currentFolder = folder;
            DrawApplist();
        }

        public void DrawCapture()
        {
            if (this.linkedWindowMulti.SelectedIndex >= 0 && this.linkedWindowMulti.SelectedIndex < linkedWindowMulti.Items.Count)
            {
                this.selectedHwnd = ((LinkableWindow)linkedWindowMulti.Items[this.linkedWindowMulti.SelectedIndex]).hwnd;
            }
            else this.selectedHwnd = IntPtr.Zero;

            RsInstance rs = null;
            if (!RsInstance.instances.TryGetValue(this.selectedHwnd, out rs))
                rs = RsInstance.Default;

            CaptureMethod method = rs != null ? rs.capturer.GetMethod() : Config.current.captureMethod;
            this.radioDesktop.Checked = (method == CaptureMethod.Desktop);
            this.radioDirectX.Checked = (method == CaptureMethod.DirectX);
            this.radioOpenGL.Checked = (method == CaptureMethod.OpenGL);
            this.compatAutoCheckbox.Checked = Config.current.compatibleAutoToggle;
            this.captureScalingCheckbox.Checked = Config.current.overrideScale != -1;

            new Task(DrawCaptureTask).Start();
        }

        public void DrawCaptureTask()
        {
            RsInstance rs = null;
            if (!RsInstance.instances.TryGetValue(this.selectedHwnd, out rs))
                rs = RsInstance.Default;

            ImageBuffer prevbuf = rs != null ? rs.capturer.CaptureFull() : null;

            bool scalingissue = rs != null && !Lib.IsUnitScale(rs.windowScale);
            bool homeportfound = prevbuf != null && ScreenReader.FindSubImg(prevbuf, homeporticon).Count > 0;

            List<string> text = new List<string>();

            if (rs == null)
            {
                text.Add("• The rs window could not be found. Please open the game. The Java client, the NXT client and Java in your browser are supported.\r\n" +
                    "You can also manually select a window to target in the window list.");
            }
            else
            {
                if (Config.current.captureMethod == CaptureMethod.Desktop)
                {
                    if (scalingissue)
                    {
                        text.Add("• You seem to be using high DPI scaling. This windows feature is not compatible with desktop capture. You can disable DPI scaling for runescape only, or completely.");
                    }
                    else
                    {
                        text.Add("• Desktop capture seems to be working correctly.");
                    }
                }
                else if (Config.current.captureMethod == CaptureMethod.DirectX)
                {
                    if ((prevbuf == null ? 0 : ScreenReader.BufferBorderLuminance(prevbuf)) < 10)
                    {
                        text.Add("• Your current settings might not be compatible with DirectX capture, DirectX capture only works with some hardware and/or driver combinations.");
                    }
                    else
                    {
                        text.Add("• DirectX capture seems to be working correctly.");
                    }
                }
                else
                {
                    if ((prevbuf == null ? 0 : ScreenReader.BufferBorderLuminance(prevbuf)) < 10)
                    {
                        text.Add("• Your current settings might not be compatible with OpenGL capture, try using DirectX capture instead.");
                    }
                    else
                    {
                        text.Add("• OpenGL capture seems to be working correctly.");
                    }
                }


                if (homeportfound)
                {
                    text.Add("• Alt1 successfully found the home teleport button in-game. Image detection should be working correctly!");
                }
                else
                {
                    text.Add("• Alt1 failed to find the home teleport button in-game. Image detection might not be working correctly.");
                }
            }

            if (this.IsHandleCreated)
            {
                try
                {
                    this.BeginInvoke(new Action<List<string>, ImageBuffer>(_DrawHookWindowSelect), text, prevbuf);
                }
                catch (ObjectDisposedException) { }
            }
        }

        private void _DrawHookWindowSelect(List<string> text, ImageBuffer prevbuf)
        {
            this.detectionMessage.Text = string.Join("\r\n", text);

            Image prev = this.CaptureTestPanel.BackgroundImage;
            this.CaptureTestPanel.BackgroundImage = prevbuf == null ? null : (Image)ScreenReader.ByteArrayToBitmap(prevbuf);
            if (prev != null) prev.Dispose();

            this.linkedWindowMulti.SuspendLayout();

            List<WinApiPlug.WindowInfo> allwindows = WinApiPlug.ListWindows();

            foreach (var window in allwindows)
            {
                bool rsmatch = RsInstance.IsRsHwnd(window.hwnd);
                bool linked = RsInstance.IsLinkedHwnd(window.hwnd);

                LinkableWindow lwnd = null;
                foreach (LinkableWindow item in this.linkedWindowMulti.Items)
                {
                    if ((IntPtr)item.hwnd == window.hwnd)
                    {
                        lwnd = item;
                        break;
                    }
                }

                bool isnew = lwnd == null;

                if (isnew) lwnd = new LinkableWindow() { hwnd = window.hwnd };

                lwnd.linked = linked;
                lwnd.order = (rsmatch ? 1 : 0) + (linked ? 1 : 0);
                lwnd.name = (rsmatch ? "[match]" : "") + "[" + window.imagename + "] " + window.title;

                if (isnew)
                {
                    int index = this.linkedWindowMulti.Items.Add(lwnd);
                    this.linkedWindowMulti.SetItemChecked(index, lwnd.linked);
                }
            }

            for (int i = this.linkedWindowMulti.Items.Count - 1; i >= 0; --i)
            {
                LinkableWindow wnd = (LinkableWindow)this.linkedWindowMulti.Items[i];
                if (!allwindows.Any(w => (IntPtr)w.hwnd == wnd.hwnd))
                {
                    // remove if window dissapeared
                    this.linkedWindowMulti.Items.Remove(wnd);
                }

            }

            this.linkedWindowMulti.ResumeLayout();
        }


        public class DropDownItem
        {
            public string key;
            public object value;
            public DropDownItem(string ikey, object ivalue)
            {
                this.key = ikey;
                this.value = ivalue;
            }
            public override string ToString()
            {
                return this.key;
            }
        }

        class LinkableWindow
        {
            public string name;
            public int order;
            public IntPtr hwnd;
            public bool linked;
            public override string ToString()
            {
                return this.name;
            }
        }

        public void DrawNisSettings()
        {
            titlebarCheckbox.Checked = Config.current.defaultLayout == NisWindowLayout.WithTitle;

            skinDropDown.Items.Clear();
            foreach (string skin in SkinManager.allSkins)
            {
                var item = new DropDownItem(skin, skin);
                skinDropDown.Items.Add(item);
                if (skin == Config.current.skinId)
                {
                    skinDropDown.SelectedItem = item;
                }
            }
        }

        public void DrawPresets()
        {
            Config config = Config.current;

            bool hasForms = config.presets.Count != 0;

            ChangePresetNameButton.Enabled = hasForms;
            loadPresetButton.Enabled = hasForms;
            savePresetButton.Enabled = hasForms;
            deletePresetButton.Enabled = hasForms;
            presetLinkDropdown.Enabled = hasForms;
            presetNameTextBox.Enabled = hasForms;

            if (selectedPreset == null || !config.presets.ContainsKey(selectedPreset))
            {
                selectedPreset = "";
                foreach (KeyValuePair<string, Preset> preset in config.presets)
                {
                    selectedPreset = preset.Key;
                    break;
                }
            }

            if (config.presets.ContainsKey(selectedPreset))
            {
                presetLinkDropdown.Text = config.presets[selectedPreset].activator;
            }
            else
            {
                presetLinkDropdown.Text = "None";
            }
            presetNameTextBox.Text = selectedPreset;

            presetList.Items.Clear();
            foreach (Preset preset in config.presets.Values)
            {
                presetList.Items.Add(preset.presetName);
            }


            presetList.SelectedItem = selectedPreset;
        }

        public void DrawApplist()
        {
            Config config = Config.current;

            IEnumerable<AppConfig> bookmarks = currentFolder.GetBookmarks();
            List<BookmarkFolder> children = currentFolder.GetChildren().ToList();
            BookmarkFolder parent = currentFolder.GetParent();
            if (parent != null)
                children.Insert(0, parent);

            this.drawing = true;


            installedAppsTable.SuspendLayout();
            installedAppsTable.Rows.Clear();
            foreach (BookmarkFolder child in children)
            {
                DataGridViewRow row = new DataGridViewRow();
                string name = child == parent ? ".." : child.name;
                row.CreateCells(installedAppsTable, new Bitmap(Properties.Resources.foldericon, 20, 20), name, "", "", "", "");
                row.Tag = child;
                installedAppsTable.Rows.Add(row);
            }
            foreach (AppConfig app in bookmarks)
            {
                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells(installedAppsTable, ImageCache.Base64ToImage(app.icon, 20, 20), app.appName,
                    app.getHost, "Open", "Settings", "Remove");
                row.Tag = app;
                installedAppsTable.Rows.Add(row);
                if (selectedApp == app) row.Selected = true;
            }

            playerComboBox.Items.Clear();
            playerComboBox.Items.Add(new DropDownItem("None", null));
            playerComboBox.SelectedIndex = 0;
            foreach (AppConfig conf in config.bookmarks)
            {
                foreach (AppRequestHandler handler in conf.requestHandlers)
                {
                    if (handler.handlerName == "player")
                    {
                        DropDownItem d = new DropDownItem(conf.appName + " (" + conf.getHost + ")", conf);
                        playerComboBox.Items.Add(d);
                        if (handler.isMainHandler)
                        {
                            playerComboBox.SelectedItem = d;
                        }
                    }
                }
            }

            objectComboBox.Items.Clear();
            objectComboBox.Items.Add(new DropDownItem("None", null));
            objectComboBox.SelectedIndex = 0;
            foreach (AppConfig conf in config.bookmarks)
            {
                foreach (AppRequestHandler handler in conf.requestHandlers)
                {
                    if (handler.handlerName == "object")
                    {
                        DropDownItem d = new DropDownItem(conf.appName + " (" + conf.getHost + ")", conf);
                        objectComboBox.Items.Add(d);
                        if (handler.isMainHandler)
                        {
                            objectComboBox.SelectedItem = d;
                        }
                    }
                }
            }

            this.drawing = false;
            installedAppsTable.ResumeLayout();
            DrawAppData();
        }

        public void DrawAppData()
        {
            if (this.drawing) return;

            Config config = Config.current;

            DataGridViewSelectedRowCollection rows = installedAppsTable.SelectedRows;
            if (rows.Count == 0)
            {
                selectedApp = null;
            }
            else
            {
                selectedApp = rows[0].Tag as AppConfig;
            }

            if (selectedApp == null)
            {
                domainBox.Text = "Permissions";
                domainBox.Enabled = false;
                appBox.Enabled = false;
            }
            else
            {
                domainBox.Enabled = true;
                appBox.Enabled = true;
                AppHost appHost = selectedApp.GetHostConfig();
                domainBox.Text = "Permissions for " + selectedApp.getHost;
                pixelAccessCheckBox.Checked = appHost.permissions.HasFlag(BoundObject.Permission.Pixel);
                pixelEventsCheckBox.Checked = appHost.permissions.HasFlag(BoundObject.Permission.Gamestate);
                tooltipCheckBox.Checked = appHost.permissions.HasFlag(BoundObject.Permission.Overlay);
                pinnedCheckbox.Checked = selectedApp.pinned;
                addressbarCheckBox.Checked = selectedApp.showAddress;
            }
            var missing = MissingAppInfo.CountMissingApps();
            addMissingAppsButton.Visible = missing != 0;
            if (missing == 1) addMissingAppsButton.Text = "A default app is missing, click to add it back.";
            if (missing > 1) addMissingAppsButton.Text = missing.ToString() + " default apps missing, click to add them.";
        }

        public static void ShowSettings() { ShowSettings(null); }
        public static void ShowSettings(String tab)
        {
            if (Thread.CurrentThread.ManagedThreadId == Program.mainThread.ManagedThreadId)
            {
                _ShowSettings(tab);
                return;
            }
            Program.dispatcher.BeginInvoke(new Action<String>(_ShowSettings), tab);
        }
        private static void _ShowSettings(String tab)
        {
            if (tab == "advanced")
            {
                SettingsAdvanced.ShowWindow();
                return;
            }

            if (SettingsWindow.currentWindow == null)
            {
                SettingsWindow.currentWindow = new SettingsWindow();
                SettingsWindow.currentWindow.Show();
            }
            else
            {
                SettingsWindow.currentWindow.Focus();
            }
            TabPage targetTab = SettingsWindow.currentWindow.appTab;
            if (tab == "apps") targetTab = SettingsWindow.currentWindow.appTab;
            if (tab == "capture") targetTab = SettingsWindow.currentWindow.tabCapture;
            if (tab == "window") targetTab = SettingsWindow.currentWindow.presetTab;
            if (tab == "hoykeys") targetTab = SettingsWindow.currentWindow.hotkeysTab;
            if (tab == "images") targetTab = SettingsWindow.currentWindow.imgTab;
            if (tab == "other") targetTab = SettingsWindow.currentWindow.otherTab;
            SettingsWindow.currentWindow.tabControl.SelectedTab = targetTab;
        }

        public static void CloseSettings()
        {
            SettingsWindow.currentWindow.Close();
            SettingsWindow.currentWindow = null;
            Config.Save();
        }

        private void DeleteApp(AppConfig app)
        {
            Config.current.RemoveApp(app);
            if (app == selectedApp)
                selectedApp = null;
            DrawAppData();
        }

        private void OpenApp(AppConfig app)
        {
            Lib.Forget(NisBrowser.OpenApp(app, new AppOpeningInfo(AppOpenMethod.other), RsInstance.Default));
        }

        public void DrawImageSettings()
        {
            imgSaveLocalCheckbox.Checked = Config.current.imgSaveLocal;
            imgFolderOutput.Text = Config.current.imgSaveDirectory;
            imgClipboardCheckbox.Checked = Config.current.imgPasteClipboard;
            imgJpgCheckbox.Checked = Config.current.imgSaveJpg;
        }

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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsWindow));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.appTab = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.installedAppsTable = new Velrorel.Alt1.customControls.RowGridView();
            this.appIconColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.appNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.appDomainColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.openAppColumn = new System.Windows.Forms.DataGridViewButtonColumn();
            this.settingsColumn = new System.Windows.Forms.DataGridViewButtonColumn();
            this.deleteColumn = new System.Windows.Forms.DataGridViewButtonColumn();
            this.addMissingAppsButton = new System.Windows.Forms.Button();
            this.appBox = new System.Windows.Forms.GroupBox();
            this.helpIcon11 = new Velrorel.Alt1.HelpIcon();
            this.helpIcon10 = new Velrorel.Alt1.HelpIcon();
            this.pinnedCheckbox = new System.Windows.Forms.CheckBox();
            this.addressbarCheckBox = new System.Windows.Forms.CheckBox();
            this.domainBox = new System.Windows.Forms.GroupBox();
            this.helpIcon14 = new Velrorel.Alt1.HelpIcon();
            this.helpIcon13 = new Velrorel.Alt1.HelpIcon();
            this.helpIcon12 = new Velrorel.Alt1.HelpIcon();
            this.tooltipCheckBox = new System.Windows.Forms.CheckBox();
            this.pixelEventsCheckBox = new System.Windows.Forms.CheckBox();
            this.pixelAccessCheckBox = new System.Windows.Forms.CheckBox();
            this.tabCapture = new System.Windows.Forms.TabPage();
            this.linkedWindowMulti = new System.Windows.Forms.CheckedListBox();
            this.moreinfoLabel = new System.Windows.Forms.LinkLabel();
            this.captureScalingCheckbox = new System.Windows.Forms.CheckBox();
            this.radioOpenGL = new System.Windows.Forms.RadioButton();
            this.detectionMessage = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.compatAutoCheckbox = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.radioDesktop = new System.Windows.Forms.RadioButton();
            this.radioDirectX = new System.Windows.Forms.RadioButton();
            this.CaptureTestPanel = new System.Windows.Forms.Panel();
            this.helpIcon9 = new Velrorel.Alt1.HelpIcon();
            this.helpIcon8 = new Velrorel.Alt1.HelpIcon();
            this.helpIcon18 = new Velrorel.Alt1.HelpIcon();
            this.presetTab = new System.Windows.Forms.TabPage();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.toolbarCheckbox = new System.Windows.Forms.CheckBox();
            this.toolbarStyleCheckbox = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.helpIcon7 = new Velrorel.Alt1.HelpIcon();
            this.skinFolderButton = new System.Windows.Forms.Button();
            this.rightclickCheckbox = new System.Windows.Forms.CheckBox();
            this.snapResizeCheckBox = new System.Windows.Forms.CheckBox();
            this.allowPinCheckbox = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.skinDropDown = new System.Windows.Forms.ComboBox();
            this.titlebarCheckbox = new System.Windows.Forms.CheckBox();
            this.presetGroupBox = new System.Windows.Forms.GroupBox();
            this.helpIcon4 = new Velrorel.Alt1.HelpIcon();
            this.label1 = new System.Windows.Forms.Label();
            this.presetLinkDropdown = new System.Windows.Forms.ComboBox();
            this.presetList = new System.Windows.Forms.ListBox();
            this.helpIcon3 = new Velrorel.Alt1.HelpIcon();
            this.savePresetButton = new System.Windows.Forms.Button();
            this.deletePresetButton = new System.Windows.Forms.Button();
            this.loadPresetButton = new System.Windows.Forms.Button();
            this.ChangePresetNameButton = new System.Windows.Forms.Button();
            this.newPresetButton = new System.Windows.Forms.Button();
            this.presetNameTextBox = new System.Windows.Forms.TextBox();
            this.hotkeysTab = new System.Windows.Forms.TabPage();
            this.helpIcon17 = new Velrorel.Alt1.HelpIcon();
            this.helpIcon16 = new Velrorel.Alt1.HelpIcon();
            this.helpIcon15 = new Velrorel.Alt1.HelpIcon();
            this.helpIcon5 = new Velrorel.Alt1.HelpIcon();
            this.label14 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.helpIcon6 = new Velrorel.Alt1.HelpIcon();
            this.playerComboBox = new System.Windows.Forms.ComboBox();
            this.objectComboBox = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.hotkeySelector5 = new Velrorel.Alt1.customControls.HotkeySelector();
            this.hotkeySelector4 = new Velrorel.Alt1.customControls.HotkeySelector();
            this.hotkeySelector3 = new Velrorel.Alt1.customControls.HotkeySelector();
            this.hotkeySelector2 = new Velrorel.Alt1.customControls.HotkeySelector();
            this.hotkeySelector1 = new Velrorel.Alt1.customControls.HotkeySelector();
            this.imgTab = new System.Windows.Forms.TabPage();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.helpIcon2 = new Velrorel.Alt1.HelpIcon();
            this.imgJpgCheckbox = new System.Windows.Forms.CheckBox();
            this.imgClipboardCheckbox = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.helpIcon1 = new Velrorel.Alt1.HelpIcon();
            this.label13 = new System.Windows.Forms.Label();
            this.imgFolderOutput = new System.Windows.Forms.TextBox();
            this.imgOpenFolder = new System.Windows.Forms.Button();
            this.imgSaveLocalCheckbox = new System.Windows.Forms.CheckBox();
            this.imgChangeFolder = new System.Windows.Forms.Button();
            this.otherTab = new System.Windows.Forms.TabPage();
            this.viewLogButton = new System.Windows.Forms.Button();
            this.label18 = new System.Windows.Forms.Label();
            this.advancedSettingsButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.openMessagesButton = new System.Windows.Forms.Button();
            this.label17 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.helpIcon19 = new Velrorel.Alt1.HelpIcon();
            this.delayUpdateCheckbox = new System.Windows.Forms.CheckBox();
            this.cpuFeatureLabel = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.shortcutsCheckbox = new System.Windows.Forms.CheckBox();
            this.schemeCheckbox = new System.Windows.Forms.CheckBox();
            this.runOnStartCheckBox = new System.Windows.Forms.CheckBox();
            this.updateonstartCheckBox = new System.Windows.Forms.CheckBox();
            this.updateButton = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.chromiumVersionLabel = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.alt1VersionLabel = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl.SuspendLayout();
            this.appTab.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.installedAppsTable)).BeginInit();
            this.appBox.SuspendLayout();
            this.domainBox.SuspendLayout();
            this.tabCapture.SuspendLayout();
            this.presetTab.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.presetGroupBox.SuspendLayout();
            this.hotkeysTab.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.imgTab.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.otherTab.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.appTab);
            this.tabControl.Controls.Add(this.tabCapture);
            this.tabControl.Controls.Add(this.presetTab);
            this.tabControl.Controls.Add(this.hotkeysTab);
            this.tabControl.Controls.Add(this.imgTab);
            this.tabControl.Controls.Add(this.otherTab);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(438, 465);
            this.tabControl.TabIndex = 0;
            // 
            // appTab
            // 
            this.appTab.Controls.Add(this.panel1);
            this.appTab.Controls.Add(this.appBox);
            this.appTab.Controls.Add(this.domainBox);
            this.appTab.Location = new System.Drawing.Point(4, 22);
            this.appTab.Name = "appTab";
            this.appTab.Padding = new System.Windows.Forms.Padding(3);
            this.appTab.Size = new System.Drawing.Size(430, 439);
            this.appTab.TabIndex = 0;
            this.appTab.Text = "Installed Apps";
            this.appTab.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.installedAppsTable);
            this.panel1.Controls.Add(this.addMissingAppsButton);
            this.panel1.Location = new System.Drawing.Point(6, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(418, 333);
            this.panel1.TabIndex = 4;
            // 
            // installedAppsTable
            // 
            this.installedAppsTable.AllowUserToAddRows = false;
            this.installedAppsTable.AllowUserToResizeColumns = false;
            this.installedAppsTable.AllowUserToResizeRows = false;
            this.installedAppsTable.BackgroundColor = System.Drawing.SystemColors.Window;
            this.installedAppsTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.installedAppsTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.appIconColumn,
            this.appNameColumn,
            this.appDomainColumn,
            this.openAppColumn,
            this.settingsColumn,
            this.deleteColumn});
            this.installedAppsTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.installedAppsTable.Location = new System.Drawing.Point(0, 23);
            this.installedAppsTable.MultiSelect = false;
            this.installedAppsTable.Name = "installedAppsTable";
            this.installedAppsTable.ReadOnly = true;
            this.installedAppsTable.RowHeadersVisible = false;
            this.installedAppsTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.installedAppsTable.Size = new System.Drawing.Size(418, 310);
            this.installedAppsTable.TabIndex = 2;
            // 
            // appIconColumn
            // 
            this.appIconColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.NullValue = null;
            this.appIconColumn.DefaultCellStyle = dataGridViewCellStyle1;
            this.appIconColumn.HeaderText = "";
            this.appIconColumn.Name = "appIconColumn";
            this.appIconColumn.ReadOnly = true;
            this.appIconColumn.Width = 24;
            // 
            // appNameColumn
            // 
            this.appNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.appNameColumn.HeaderText = "App name";
            this.appNameColumn.Name = "appNameColumn";
            this.appNameColumn.ReadOnly = true;
            this.appNameColumn.Width = 80;
            // 
            // appDomainColumn
            // 
            this.appDomainColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.appDomainColumn.HeaderText = "Host";
            this.appDomainColumn.Name = "appDomainColumn";
            this.appDomainColumn.ReadOnly = true;
            this.appDomainColumn.ToolTipText = "The website that hosts the app";
            // 
            // openAppColumn
            // 
            this.openAppColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.openAppColumn.HeaderText = "";
            this.openAppColumn.Name = "openAppColumn";
            this.openAppColumn.ReadOnly = true;
            this.openAppColumn.Text = "Open";
            this.openAppColumn.UseColumnTextForButtonValue = true;
            this.openAppColumn.Width = 5;
            // 
            // settingsColumn
            // 
            this.settingsColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.settingsColumn.HeaderText = "";
            this.settingsColumn.Name = "settingsColumn";
            this.settingsColumn.ReadOnly = true;
            this.settingsColumn.Text = "Settings";
            this.settingsColumn.UseColumnTextForButtonValue = true;
            this.settingsColumn.Width = 5;
            // 
            // deleteColumn
            // 
            this.deleteColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.deleteColumn.HeaderText = "";
            this.deleteColumn.Name = "deleteColumn";
            this.deleteColumn.ReadOnly = true;
            this.deleteColumn.Text = "Remove";
            this.deleteColumn.UseColumnTextForButtonValue = true;
            this.deleteColumn.Width = 5;
            // 
            // addMissingAppsButton
            // 
            this.addMissingAppsButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.addMissingAppsButton.Location = new System.Drawing.Point(0, 0);
            this.addMissingAppsButton.Name = "addMissingAppsButton";
            this.addMissingAppsButton.Size = new System.Drawing.Size(418, 23);
            this.addMissingAppsButton.TabIndex = 1;
            this.addMissingAppsButton.Text = "X default apps are not installed, click to add them back";
            this.addMissingAppsButton.UseVisualStyleBackColor = true;
            // 
            // appBox
            // 
            this.appBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.appBox.Controls.Add(this.helpIcon11);
            this.appBox.Controls.Add(this.helpIcon10);
            this.appBox.Controls.Add(this.pinnedCheckbox);
            this.appBox.Controls.Add(this.addressbarCheckBox);
            this.appBox.Location = new System.Drawing.Point(6, 345);
            this.appBox.Name = "appBox";
            this.appBox.Size = new System.Drawing.Size(186, 88);
            this.appBox.TabIndex = 3;
            this.appBox.TabStop = false;
            this.appBox.Text = "Bookmark settings";
            // 
            // helpIcon11
            // 
            this.helpIcon11.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon11.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon11.BackgroundImage")));
            this.helpIcon11.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon11.hoverText = null;
            this.helpIcon11.hoverTitle = null;
            this.helpIcon11.hoverWidth = 200;
            this.helpIcon11.Location = new System.Drawing.Point(161, 42);
            this.helpIcon11.Name = "helpIcon11";
            this.helpIcon11.Size = new System.Drawing.Size(16, 16);
            this.helpIcon11.TabIndex = 17;
            this.toolTip1.SetToolTip(this.helpIcon11, "Pins the app to the Runescape window whenever availible. This will\r\nmake the app" +
        " always stay on top of RS, but not above other windows.\r\nThe app will also follo" +
        "w the RS window when you move it.");
            // 
            // helpIcon10
            // 
            this.helpIcon10.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon10.BackgroundImage")));
            this.helpIcon10.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon10.hoverText = null;
            this.helpIcon10.hoverTitle = null;
            this.helpIcon10.hoverWidth = 200;
            this.helpIcon10.Location = new System.Drawing.Point(161, 19);
            this.helpIcon10.Name = "helpIcon10";
            this.helpIcon10.Size = new System.Drawing.Size(16, 16);
            this.helpIcon10.TabIndex = 16;
            this.toolTip1.SetToolTip(this.helpIcon10, "Shows the address bar.");
            // 
            // pinnedCheckbox
            // 
            this.pinnedCheckbox.AutoSize = true;
            this.pinnedCheckbox.Location = new System.Drawing.Point(6, 42);
            this.pinnedCheckbox.Name = "pinnedCheckbox";
            this.pinnedCheckbox.Size = new System.Drawing.Size(110, 17);
            this.pinnedCheckbox.TabIndex = 4;
            this.pinnedCheckbox.Text = "Pin to RS window";
            this.pinnedCheckbox.UseVisualStyleBackColor = true;
            // 
            // addressbarCheckBox
            // 
            this.addressbarCheckBox.AutoSize = true;
            this.addressbarCheckBox.Location = new System.Drawing.Point(6, 19);
            this.addressbarCheckBox.Name = "addressbarCheckBox";
            this.addressbarCheckBox.Size = new System.Drawing.Size(111, 17);
            this.addressbarCheckBox.TabIndex = 3;
            this.addressbarCheckBox.Text = "Show address bar";
            this.addressbarCheckBox.UseVisualStyleBackColor = true;
            // 
            // domainBox
            // 
            this.domainBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.domainBox.Controls.Add(this.helpIcon14);
            this.domainBox.Controls.Add(this.helpIcon13);
            this.domainBox.Controls.Add(this.helpIcon12);
            this.domainBox.Controls.Add(this.tooltipCheckBox);
            this.domainBox.Controls.Add(this.pixelEventsCheckBox);
            this.domainBox.Controls.Add(this.pixelAccessCheckBox);
            this.domainBox.Location = new System.Drawing.Point(198, 345);
            this.domainBox.Name = "domainBox";
            this.domainBox.Size = new System.Drawing.Size(178, 88);
            this.domainBox.TabIndex = 4;
            this.domainBox.TabStop = false;
            this.domainBox.Text = "Domain permissions";
            // 
            // helpIcon14
            // 
            this.helpIcon14.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon14.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon14.BackgroundImage")));
            this.helpIcon14.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon14.hoverText = null;
            this.helpIcon14.hoverTitle = null;
            this.helpIcon14.hoverWidth = 200;
            this.helpIcon14.Location = new System.Drawing.Point(156, 66);
            this.helpIcon14.Name = "helpIcon14";
            this.helpIcon14.Size = new System.Drawing.Size(16, 16);
            this.helpIcon14.TabIndex = 6;
            this.toolTip1.SetToolTip(this.helpIcon14, "Allows the app to show unclickable overlays on your\r\nscreen, outside of the app w" +
        "indow.");
            // 
            // helpIcon13
            // 
            this.helpIcon13.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon13.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon13.BackgroundImage")));
            this.helpIcon13.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon13.hoverText = null;
            this.helpIcon13.hoverTitle = null;
            this.helpIcon13.hoverWidth = 200;
            this.helpIcon13.Location = new System.Drawing.Point(156, 42);
            this.helpIcon13.Name = "helpIcon13";
            this.helpIcon13.Size = new System.Drawing.Size(16, 16);
            this.helpIcon13.TabIndex = 5;
            this.toolTip1.SetToolTip(this.helpIcon13, "Allow the app to ask Alt1 for the current game state. This includes\r\nthings such " +
        "as your xp counters, current hp etc.\r\n(Limited support currently)");
            // 
            // helpIcon12
            // 
            this.helpIcon12.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon12.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon12.BackgroundImage")));
            this.helpIcon12.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon12.hoverText = null;
            this.helpIcon12.hoverTitle = null;
            this.helpIcon12.hoverWidth = 200;
            this.helpIcon12.Location = new System.Drawing.Point(156, 19);
            this.helpIcon12.Name = "helpIcon12";
            this.helpIcon12.Size = new System.Drawing.Size(16, 16);
            this.helpIcon12.TabIndex = 4;
            this.toolTip1.SetToolTip(this.helpIcon12, "Allow the app to see your screen.");
            // 
            // tooltipCheckBox
            // 
            this.tooltipCheckBox.AutoSize = true;
            this.tooltipCheckBox.Location = new System.Drawing.Point(9, 66);
            this.tooltipCheckBox.Name = "tooltipCheckBox";
            this.tooltipCheckBox.Size = new System.Drawing.Size(90, 17);
            this.tooltipCheckBox.TabIndex = 7;
            this.tooltipCheckBox.Text = "Show overlay";
            this.tooltipCheckBox.UseVisualStyleBackColor = true;
            // 
            // pixelEventsCheckBox
            // 
            this.pixelEventsCheckBox.AutoSize = true;
            this.pixelEventsCheckBox.Location = new System.Drawing.Point(9, 42);
            this.pixelEventsCheckBox.Name = "pixelEventsCheckBox";
            this.pixelEventsCheckBox.Size = new System.Drawing.Size(98, 17);
            this.pixelEventsCheckBox.TabIndex = 6;
            this.pixelEventsCheckBox.Text = "Get game state";
            this.pixelEventsCheckBox.UseVisualStyleBackColor = true;
            // 
            // pixelAccessCheckBox
            // 
            this.pixelAccessCheckBox.AutoSize = true;
            this.pixelAccessCheckBox.Location = new System.Drawing.Point(9, 19);
            this.pixelAccessCheckBox.Name = "pixelAccessCheckBox";
            this.pixelAccessCheckBox.Size = new System.Drawing.Size(84, 17);
            this.pixelAccessCheckBox.TabIndex = 5;
            this.pixelAccessCheckBox.Text = "View screen";
            this.pixelAccessCheckBox.UseVisualStyleBackColor = true;
            // 
            // tabCapture
            // 
            this.tabCapture.Controls.Add(this.linkedWindowMulti);
            this.tabCapture.Controls.Add(this.moreinfoLabel);
            this.tabCapture.Controls.Add(this.captureScalingCheckbox);
            this.tabCapture.Controls.Add(this.radioOpenGL);
            this.tabCapture.Controls.Add(this.detectionMessage);
            this.tabCapture.Controls.Add(this.label15);
            this.tabCapture.Controls.Add(this.compatAutoCheckbox);
            this.tabCapture.Controls.Add(this.label16);
            this.tabCapture.Controls.Add(this.radioDesktop);
            this.tabCapture.Controls.Add(this.radioDirectX);
            this.tabCapture.Controls.Add(this.CaptureTestPanel);
            this.tabCapture.Controls.Add(this.helpIcon9);
            this.tabCapture.Controls.Add(this.helpIcon8);
            this.tabCapture.Controls.Add(this.helpIcon18);
            this.tabCapture.Location = new System.Drawing.Point(4, 22);
            this.tabCapture.Name = "tabCapture";
            this.tabCapture.Padding = new System.Windows.Forms.Padding(3);
            this.tabCapture.Size = new System.Drawing.Size(430, 439);
            this.tabCapture.TabIndex = 5;
            this.tabCapture.Text = "Capture";
            this.tabCapture.UseVisualStyleBackColor = true;
            // 
            // linkedWindowMulti
            // 
            this.linkedWindowMulti.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.linkedWindowMulti.CheckOnClick = true;
            this.linkedWindowMulti.Location = new System.Drawing.Point(208, 181);
            this.linkedWindowMulti.Name = "linkedWindowMulti";
            this.linkedWindowMulti.Size = new System.Drawing.Size(216, 124);
            this.linkedWindowMulti.TabIndex = 34;
            // 
            // moreinfoLabel
            // 
            this.moreinfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.moreinfoLabel.AutoSize = true;
            this.moreinfoLabel.Location = new System.Drawing.Point(40, 292);
            this.moreinfoLabel.Name = "moreinfoLabel";
            this.moreinfoLabel.Size = new System.Drawing.Size(115, 13);
            this.moreinfoLabel.TabIndex = 6;
            this.moreinfoLabel.TabStop = true;
            this.moreinfoLabel.Text = "Click here for more info";
            // 
            // captureScalingCheckbox
            // 
            this.captureScalingCheckbox.AutoSize = true;
            this.captureScalingCheckbox.Location = new System.Drawing.Point(9, 117);
            this.captureScalingCheckbox.Name = "captureScalingCheckbox";
            this.captureScalingCheckbox.Size = new System.Drawing.Size(193, 17);
            this.captureScalingCheckbox.TabIndex = 3;
            this.captureScalingCheckbox.Text = "Override high DPI scaling detection";
            this.captureScalingCheckbox.UseVisualStyleBackColor = true;
            // 
            // radioOpenGL
            // 
            this.radioOpenGL.AutoSize = true;
            this.radioOpenGL.Location = new System.Drawing.Point(9, 36);
            this.radioOpenGL.Name = "radioOpenGL";
            this.radioOpenGL.Size = new System.Drawing.Size(105, 17);
            this.radioOpenGL.TabIndex = 1;
            this.radioOpenGL.Text = "OpenGL Capture";
            this.radioOpenGL.UseVisualStyleBackColor = true;
            // 
            // detectionMessage
            // 
            this.detectionMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.detectionMessage.Location = new System.Drawing.Point(6, 311);
            this.detectionMessage.Multiline = true;
            this.detectionMessage.Name = "detectionMessage";
            this.detectionMessage.ReadOnly = true;
            this.detectionMessage.Size = new System.Drawing.Size(193, 122);
            this.detectionMessage.TabIndex = 28;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 181);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(83, 13);
            this.label15.TabIndex = 26;
            this.label15.Text = "Linked windows";
            // 
            // compatAutoCheckbox
            // 
            this.compatAutoCheckbox.AutoSize = true;
            this.compatAutoCheckbox.Location = new System.Drawing.Point(9, 140);
            this.compatAutoCheckbox.Name = "compatAutoCheckbox";
            this.compatAutoCheckbox.Size = new System.Drawing.Size(283, 17);
            this.compatAutoCheckbox.TabIndex = 4;
            this.compatAutoCheckbox.Text = "Automatically toggle mode if a better mode is detected.";
            this.compatAutoCheckbox.UseVisualStyleBackColor = true;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(119, 13);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(305, 105);
            this.label16.TabIndex = 9;
            this.label16.Text = resources.GetString("label16.Text");
            // 
            // radioDesktop
            // 
            this.radioDesktop.AutoSize = true;
            this.radioDesktop.Location = new System.Drawing.Point(9, 59);
            this.radioDesktop.Name = "radioDesktop";
            this.radioDesktop.Size = new System.Drawing.Size(105, 17);
            this.radioDesktop.TabIndex = 2;
            this.radioDesktop.Text = "Desktop Capture";
            this.radioDesktop.UseVisualStyleBackColor = true;
            // 
            // radioDirectX
            // 
            this.radioDirectX.AutoSize = true;
            this.radioDirectX.Checked = true;
            this.radioDirectX.Location = new System.Drawing.Point(9, 13);
            this.radioDirectX.Name = "radioDirectX";
            this.radioDirectX.Size = new System.Drawing.Size(100, 17);
            this.radioDirectX.TabIndex = 0;
            this.radioDirectX.TabStop = true;
            this.radioDirectX.Text = "DirectX Capture";
            this.radioDirectX.UseVisualStyleBackColor = true;
            // 
            // CaptureTestPanel
            // 
            this.CaptureTestPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CaptureTestPanel.BackColor = System.Drawing.Color.Black;
            this.CaptureTestPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.CaptureTestPanel.Location = new System.Drawing.Point(208, 311);
            this.CaptureTestPanel.Name = "CaptureTestPanel";
            this.CaptureTestPanel.Size = new System.Drawing.Size(216, 122);
            this.CaptureTestPanel.TabIndex = 2;
            // 
            // helpIcon9
            // 
            this.helpIcon9.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon9.BackgroundImage")));
            this.helpIcon9.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon9.hoverText = null;
            this.helpIcon9.hoverTitle = null;
            this.helpIcon9.hoverWidth = 200;
            this.helpIcon9.Location = new System.Drawing.Point(346, 141);
            this.helpIcon9.Name = "helpIcon9";
            this.helpIcon9.Size = new System.Drawing.Size(16, 16);
            this.helpIcon9.TabIndex = 32;
            this.toolTip1.SetToolTip(this.helpIcon9, "This option will automatically detect if a better capture\r\nmethod is available a" +
        "nd swicth Alt1 to it automatically.\r\nYou will get a notification when this happe" +
        "ns.");
            // 
            // helpIcon8
            // 
            this.helpIcon8.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon8.BackgroundImage")));
            this.helpIcon8.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon8.hoverText = null;
            this.helpIcon8.hoverTitle = null;
            this.helpIcon8.hoverWidth = 200;
            this.helpIcon8.Location = new System.Drawing.Point(346, 118);
            this.helpIcon8.Name = "helpIcon8";
            this.helpIcon8.Size = new System.Drawing.Size(16, 16);
            this.helpIcon8.TabIndex = 31;
            this.toolTip1.SetToolTip(this.helpIcon8, resources.GetString("helpIcon8.ToolTip"));
            // 
            // helpIcon18
            // 
            this.helpIcon18.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon18.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon18.BackgroundImage")));
            this.helpIcon18.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon18.hoverText = null;
            this.helpIcon18.hoverTitle = null;
            this.helpIcon18.hoverWidth = 200;
            this.helpIcon18.Location = new System.Drawing.Point(100, 181);
            this.helpIcon18.Name = "helpIcon18";
            this.helpIcon18.Size = new System.Drawing.Size(16, 16);
            this.helpIcon18.TabIndex = 27;
            this.toolTip1.SetToolTip(this.helpIcon18, resources.GetString("helpIcon18.ToolTip"));
            // 
            // presetTab
            // 
            this.presetTab.Controls.Add(this.groupBox6);
            this.presetTab.Controls.Add(this.groupBox3);
            this.presetTab.Controls.Add(this.presetGroupBox);
            this.presetTab.Location = new System.Drawing.Point(4, 22);
            this.presetTab.Name = "presetTab";
            this.presetTab.Padding = new System.Windows.Forms.Padding(3);
            this.presetTab.Size = new System.Drawing.Size(430, 439);
            this.presetTab.TabIndex = 2;
            this.presetTab.Text = "Window settings";
            this.presetTab.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.toolbarCheckbox);
            this.groupBox6.Controls.Add(this.toolbarStyleCheckbox);
            this.groupBox6.Location = new System.Drawing.Point(6, 5);
            this.groupBox6.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox6.Size = new System.Drawing.Size(308, 76);
            this.groupBox6.TabIndex = 1;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Alt1 Toolbar";
            // 
            // toolbarCheckbox
            // 
            this.toolbarCheckbox.AutoSize = true;
            this.toolbarCheckbox.Location = new System.Drawing.Point(10, 18);
            this.toolbarCheckbox.Name = "toolbarCheckbox";
            this.toolbarCheckbox.Size = new System.Drawing.Size(210, 17);
            this.toolbarCheckbox.TabIndex = 1;
            this.toolbarCheckbox.Text = "Show Alt1 toolbar on Runescape client";
            this.toolbarCheckbox.UseVisualStyleBackColor = true;
            // 
            // toolbarStyleCheckbox
            // 
            this.toolbarStyleCheckbox.AutoSize = true;
            this.toolbarStyleCheckbox.Location = new System.Drawing.Point(10, 38);
            this.toolbarStyleCheckbox.Margin = new System.Windows.Forms.Padding(2);
            this.toolbarStyleCheckbox.Name = "toolbarStyleCheckbox";
            this.toolbarStyleCheckbox.Size = new System.Drawing.Size(143, 17);
            this.toolbarStyleCheckbox.TabIndex = 2;
            this.toolbarStyleCheckbox.Text = "Transparent background";
            this.toolbarStyleCheckbox.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.helpIcon7);
            this.groupBox3.Controls.Add(this.skinFolderButton);
            this.groupBox3.Controls.Add(this.rightclickCheckbox);
            this.groupBox3.Controls.Add(this.snapResizeCheckBox);
            this.groupBox3.Controls.Add(this.allowPinCheckbox);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.skinDropDown);
            this.groupBox3.Controls.Add(this.titlebarCheckbox);
            this.groupBox3.Location = new System.Drawing.Point(6, 86);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(308, 136);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "App windows";
            // 
            // helpIcon7
            // 
            this.helpIcon7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpIcon7.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon7.BackgroundImage")));
            this.helpIcon7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon7.hoverText = null;
            this.helpIcon7.hoverTitle = null;
            this.helpIcon7.hoverWidth = 200;
            this.helpIcon7.Location = new System.Drawing.Point(286, 0);
            this.helpIcon7.Name = "helpIcon7";
            this.helpIcon7.Size = new System.Drawing.Size(16, 16);
            this.helpIcon7.TabIndex = 13;
            this.toolTip1.SetToolTip(this.helpIcon7, "Select how apps are displayed.");
            // 
            // skinFolderButton
            // 
            this.skinFolderButton.Location = new System.Drawing.Point(209, 107);
            this.skinFolderButton.Name = "skinFolderButton";
            this.skinFolderButton.Size = new System.Drawing.Size(92, 23);
            this.skinFolderButton.TabIndex = 8;
            this.skinFolderButton.Text = "Open folder";
            this.skinFolderButton.UseVisualStyleBackColor = true;
            // 
            // rightclickCheckbox
            // 
            this.rightclickCheckbox.AutoSize = true;
            this.rightclickCheckbox.Location = new System.Drawing.Point(10, 41);
            this.rightclickCheckbox.Name = "rightclickCheckbox";
            this.rightclickCheckbox.Size = new System.Drawing.Size(301, 17);
            this.rightclickCheckbox.TabIndex = 4;
            this.rightclickCheckbox.Text = "Detect in-game right-click menus and hide overlaying apps";
            this.rightclickCheckbox.UseVisualStyleBackColor = true;
            // 
            // snapResizeCheckBox
            // 
            this.snapResizeCheckBox.AutoSize = true;
            this.snapResizeCheckBox.Location = new System.Drawing.Point(10, 85);
            this.snapResizeCheckBox.Name = "snapResizeCheckBox";
            this.snapResizeCheckBox.Size = new System.Drawing.Size(222, 17);
            this.snapResizeCheckBox.TabIndex = 6;
            this.snapResizeCheckBox.Text = "Snap to visual borders while resizing apps";
            this.snapResizeCheckBox.UseVisualStyleBackColor = true;
            // 
            // allowPinCheckbox
            // 
            this.allowPinCheckbox.AutoSize = true;
            this.allowPinCheckbox.Location = new System.Drawing.Point(10, 63);
            this.allowPinCheckbox.Name = "allowPinCheckbox";
            this.allowPinCheckbox.Size = new System.Drawing.Size(233, 17);
            this.allowPinCheckbox.TabIndex = 5;
            this.allowPinCheckbox.Text = "Allow apps to pin to the Runescape window";
            this.allowPinCheckbox.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(7, 112);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(48, 13);
            this.label12.TabIndex = 11;
            this.label12.Text = "App skin";
            // 
            // skinDropDown
            // 
            this.skinDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.skinDropDown.FormattingEnabled = true;
            this.skinDropDown.Location = new System.Drawing.Point(114, 109);
            this.skinDropDown.Name = "skinDropDown";
            this.skinDropDown.Size = new System.Drawing.Size(91, 21);
            this.skinDropDown.TabIndex = 7;
            // 
            // titlebarCheckbox
            // 
            this.titlebarCheckbox.AutoSize = true;
            this.titlebarCheckbox.Location = new System.Drawing.Point(10, 19);
            this.titlebarCheckbox.Name = "titlebarCheckbox";
            this.titlebarCheckbox.Size = new System.Drawing.Size(90, 17);
            this.titlebarCheckbox.TabIndex = 3;
            this.titlebarCheckbox.Text = "Show title bar";
            this.titlebarCheckbox.UseVisualStyleBackColor = true;
            // 
            // presetGroupBox
            // 
            this.presetGroupBox.Controls.Add(this.helpIcon4);
            this.presetGroupBox.Controls.Add(this.label1);
            this.presetGroupBox.Controls.Add(this.presetLinkDropdown);
            this.presetGroupBox.Controls.Add(this.presetList);
            this.presetGroupBox.Controls.Add(this.helpIcon3);
            this.presetGroupBox.Controls.Add(this.savePresetButton);
            this.presetGroupBox.Controls.Add(this.deletePresetButton);
            this.presetGroupBox.Controls.Add(this.loadPresetButton);
            this.presetGroupBox.Controls.Add(this.ChangePresetNameButton);
            this.presetGroupBox.Controls.Add(this.newPresetButton);
            this.presetGroupBox.Controls.Add(this.presetNameTextBox);
            this.presetGroupBox.Location = new System.Drawing.Point(6, 229);
            this.presetGroupBox.Name = "presetGroupBox";
            this.presetGroupBox.Size = new System.Drawing.Size(308, 149);
            this.presetGroupBox.TabIndex = 3;
            this.presetGroupBox.TabStop = false;
            this.presetGroupBox.Text = "Layout presets";
            // 
            // helpIcon4
            // 
            this.helpIcon4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpIcon4.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon4.BackgroundImage")));
            this.helpIcon4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon4.hoverText = null;
            this.helpIcon4.hoverTitle = null;
            this.helpIcon4.hoverWidth = 200;
            this.helpIcon4.Location = new System.Drawing.Point(191, 84);
            this.helpIcon4.Name = "helpIcon4";
            this.helpIcon4.Size = new System.Drawing.Size(16, 16);
            this.helpIcon4.TabIndex = 12;
            this.toolTip1.SetToolTip(this.helpIcon4, "Select an in-game preset to link to this preset. Whenever\r\nyou press alt+1 over t" +
        "he preset name in the dropdown in-game\r\nit will load this preset in Alt1.");
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(117, 85);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Quick loadout";
            // 
            // presetLinkDropdown
            // 
            this.presetLinkDropdown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.presetLinkDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.presetLinkDropdown.FormattingEnabled = true;
            this.presetLinkDropdown.Items.AddRange(new object[] {
            "None",
            "My Custom 1",
            "My Custom 2",
            "My Custom 3",
            "My Custom 4",
            "RS3 Default",
            "Classic",
            "Retro",
            "Social",
            "Old School"});
            this.presetLinkDropdown.Location = new System.Drawing.Point(209, 82);
            this.presetLinkDropdown.Name = "presetLinkDropdown";
            this.presetLinkDropdown.Size = new System.Drawing.Size(93, 21);
            this.presetLinkDropdown.TabIndex = 14;
            // 
            // presetList
            // 
            this.presetList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.presetList.Location = new System.Drawing.Point(6, 19);
            this.presetList.Name = "presetList";
            this.presetList.Size = new System.Drawing.Size(105, 121);
            this.presetList.TabIndex = 9;
            // 
            // helpIcon3
            // 
            this.helpIcon3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpIcon3.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon3.BackgroundImage")));
            this.helpIcon3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon3.hoverText = null;
            this.helpIcon3.hoverTitle = null;
            this.helpIcon3.hoverWidth = 200;
            this.helpIcon3.Location = new System.Drawing.Point(286, 0);
            this.helpIcon3.Name = "helpIcon3";
            this.helpIcon3.Size = new System.Drawing.Size(16, 16);
            this.helpIcon3.TabIndex = 8;
            this.toolTip1.SetToolTip(this.helpIcon3, "You can create interface presets to go along with\r\nyour Runescape interface prese" +
        "ts.");
            // 
            // savePresetButton
            // 
            this.savePresetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.savePresetButton.Location = new System.Drawing.Point(114, 19);
            this.savePresetButton.Name = "savePresetButton";
            this.savePresetButton.Size = new System.Drawing.Size(93, 23);
            this.savePresetButton.TabIndex = 10;
            this.savePresetButton.Text = "Save preset";
            this.savePresetButton.UseVisualStyleBackColor = true;
            // 
            // deletePresetButton
            // 
            this.deletePresetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.deletePresetButton.Location = new System.Drawing.Point(209, 117);
            this.deletePresetButton.Name = "deletePresetButton";
            this.deletePresetButton.Size = new System.Drawing.Size(93, 23);
            this.deletePresetButton.TabIndex = 16;
            this.deletePresetButton.Text = "Delete preset";
            this.deletePresetButton.UseVisualStyleBackColor = true;
            // 
            // loadPresetButton
            // 
            this.loadPresetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.loadPresetButton.Location = new System.Drawing.Point(209, 19);
            this.loadPresetButton.Name = "loadPresetButton";
            this.loadPresetButton.Size = new System.Drawing.Size(93, 23);
            this.loadPresetButton.TabIndex = 11;
            this.loadPresetButton.Text = "Load this preset";
            this.loadPresetButton.UseVisualStyleBackColor = true;
            // 
            // ChangePresetNameButton
            // 
            this.ChangePresetNameButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ChangePresetNameButton.Location = new System.Drawing.Point(209, 53);
            this.ChangePresetNameButton.Name = "ChangePresetNameButton";
            this.ChangePresetNameButton.Size = new System.Drawing.Size(93, 23);
            this.ChangePresetNameButton.TabIndex = 13;
            this.ChangePresetNameButton.Text = "Set name";
            this.ChangePresetNameButton.UseVisualStyleBackColor = true;
            // 
            // newPresetButton
            // 
            this.newPresetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.newPresetButton.Location = new System.Drawing.Point(114, 117);
            this.newPresetButton.Name = "newPresetButton";
            this.newPresetButton.Size = new System.Drawing.Size(93, 23);
            this.newPresetButton.TabIndex = 15;
            this.newPresetButton.Text = "New preset";
            this.newPresetButton.UseVisualStyleBackColor = true;
            // 
            // presetNameTextBox
            // 
            this.presetNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.presetNameTextBox.Location = new System.Drawing.Point(114, 55);
            this.presetNameTextBox.MaxLength = 50;
            this.presetNameTextBox.Name = "presetNameTextBox";
            this.presetNameTextBox.Size = new System.Drawing.Size(93, 20);
            this.presetNameTextBox.TabIndex = 12;
            // 
            // hotkeysTab
            // 
            this.hotkeysTab.Controls.Add(this.helpIcon17);
            this.hotkeysTab.Controls.Add(this.helpIcon16);
            this.hotkeysTab.Controls.Add(this.helpIcon15);
            this.hotkeysTab.Controls.Add(this.helpIcon5);
            this.hotkeysTab.Controls.Add(this.label14);
            this.hotkeysTab.Controls.Add(this.label11);
            this.hotkeysTab.Controls.Add(this.groupBox1);
            this.hotkeysTab.Controls.Add(this.label7);
            this.hotkeysTab.Controls.Add(this.label4);
            this.hotkeysTab.Controls.Add(this.label3);
            this.hotkeysTab.Controls.Add(this.hotkeySelector5);
            this.hotkeysTab.Controls.Add(this.hotkeySelector4);
            this.hotkeysTab.Controls.Add(this.hotkeySelector3);
            this.hotkeysTab.Controls.Add(this.hotkeySelector2);
            this.hotkeysTab.Controls.Add(this.hotkeySelector1);
            this.hotkeysTab.Location = new System.Drawing.Point(4, 22);
            this.hotkeysTab.Name = "hotkeysTab";
            this.hotkeysTab.Padding = new System.Windows.Forms.Padding(3);
            this.hotkeysTab.Size = new System.Drawing.Size(430, 439);
            this.hotkeysTab.TabIndex = 3;
            this.hotkeysTab.Text = "Hotkeys";
            this.hotkeysTab.UseVisualStyleBackColor = true;
            // 
            // helpIcon17
            // 
            this.helpIcon17.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon17.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon17.BackgroundImage")));
            this.helpIcon17.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon17.hoverText = null;
            this.helpIcon17.hoverTitle = null;
            this.helpIcon17.hoverWidth = 200;
            this.helpIcon17.Location = new System.Drawing.Point(239, 120);
            this.helpIcon17.Name = "helpIcon17";
            this.helpIcon17.Size = new System.Drawing.Size(16, 16);
            this.helpIcon17.TabIndex = 26;
            this.toolTip1.SetToolTip(this.helpIcon17, resources.GetString("helpIcon17.ToolTip"));
            // 
            // helpIcon16
            // 
            this.helpIcon16.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon16.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon16.BackgroundImage")));
            this.helpIcon16.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon16.hoverText = null;
            this.helpIcon16.hoverTitle = null;
            this.helpIcon16.hoverWidth = 200;
            this.helpIcon16.Location = new System.Drawing.Point(239, 95);
            this.helpIcon16.Name = "helpIcon16";
            this.helpIcon16.Size = new System.Drawing.Size(16, 16);
            this.helpIcon16.TabIndex = 25;
            this.toolTip1.SetToolTip(this.helpIcon16, resources.GetString("helpIcon16.ToolTip"));
            // 
            // helpIcon15
            // 
            this.helpIcon15.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon15.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon15.BackgroundImage")));
            this.helpIcon15.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon15.hoverText = null;
            this.helpIcon15.hoverTitle = null;
            this.helpIcon15.hoverWidth = 200;
            this.helpIcon15.Location = new System.Drawing.Point(239, 70);
            this.helpIcon15.Name = "helpIcon15";
            this.helpIcon15.Size = new System.Drawing.Size(16, 16);
            this.helpIcon15.TabIndex = 24;
            this.toolTip1.SetToolTip(this.helpIcon15, resources.GetString("helpIcon15.ToolTip"));
            // 
            // helpIcon5
            // 
            this.helpIcon5.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon5.BackgroundImage")));
            this.helpIcon5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon5.hoverText = null;
            this.helpIcon5.hoverTitle = null;
            this.helpIcon5.hoverWidth = 200;
            this.helpIcon5.Location = new System.Drawing.Point(239, 45);
            this.helpIcon5.Name = "helpIcon5";
            this.helpIcon5.Size = new System.Drawing.Size(16, 16);
            this.helpIcon5.TabIndex = 23;
            this.toolTip1.SetToolTip(this.helpIcon5, resources.GetString("helpIcon5.ToolTip"));
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(7, 123);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(220, 13);
            this.label14.TabIndex = 22;
            this.label14.Text = "Toggle topmost for the current active window";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(7, 98);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(213, 13);
            this.label11.TabIndex = 20;
            this.label11.Text = "Toggle between RS and last active window";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.helpIcon6);
            this.groupBox1.Controls.Add(this.playerComboBox);
            this.groupBox1.Controls.Add(this.objectComboBox);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Location = new System.Drawing.Point(10, 165);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(341, 71);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Rightclick handler apps";
            // 
            // helpIcon6
            // 
            this.helpIcon6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpIcon6.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon6.BackgroundImage")));
            this.helpIcon6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon6.hoverText = null;
            this.helpIcon6.hoverTitle = null;
            this.helpIcon6.hoverWidth = 200;
            this.helpIcon6.Location = new System.Drawing.Point(319, 0);
            this.helpIcon6.Name = "helpIcon6";
            this.helpIcon6.Size = new System.Drawing.Size(16, 16);
            this.helpIcon6.TabIndex = 7;
            this.toolTip1.SetToolTip(this.helpIcon6, "You can select which apps are activated when\r\nyou press alt+1 over a player or ob" +
        "ject.");
            // 
            // playerComboBox
            // 
            this.playerComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.playerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.playerComboBox.FormattingEnabled = true;
            this.playerComboBox.Location = new System.Drawing.Point(211, 19);
            this.playerComboBox.Name = "playerComboBox";
            this.playerComboBox.Size = new System.Drawing.Size(124, 21);
            this.playerComboBox.TabIndex = 6;
            // 
            // objectComboBox
            // 
            this.objectComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.objectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.objectComboBox.FormattingEnabled = true;
            this.objectComboBox.Location = new System.Drawing.Point(211, 42);
            this.objectComboBox.Name = "objectComboBox";
            this.objectComboBox.Size = new System.Drawing.Size(124, 21);
            this.objectComboBox.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(71, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Player lookup";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(10, 45);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(73, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "Object lookup";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(7, 73);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(196, 13);
            this.label7.TabIndex = 5;
            this.label7.Text = "Show window options for active window";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(87, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Screen snapshot";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(165, 26);
            this.label3.TabIndex = 0;
            this.label3.Text = "Main hotkey (Alt+1)\r\nIt would be evil to rebind this one!";
            // 
            // hotkeySelector5
            // 
            this.hotkeySelector5.BackColor = System.Drawing.SystemColors.Control;
            this.hotkeySelector5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hotkeySelector5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.hotkeySelector5.key = System.Windows.Forms.Keys.None;
            this.hotkeySelector5.Location = new System.Drawing.Point(261, 119);
            this.hotkeySelector5.Name = "hotkeySelector5";
            this.hotkeySelector5.Padding = new System.Windows.Forms.Padding(2);
            this.hotkeySelector5.Size = new System.Drawing.Size(90, 20);
            this.hotkeySelector5.TabIndex = 5;
            this.hotkeySelector5.Text = "None";
            this.hotkeySelector5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // hotkeySelector4
            // 
            this.hotkeySelector4.BackColor = System.Drawing.SystemColors.Control;
            this.hotkeySelector4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hotkeySelector4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.hotkeySelector4.key = System.Windows.Forms.Keys.None;
            this.hotkeySelector4.Location = new System.Drawing.Point(261, 94);
            this.hotkeySelector4.Name = "hotkeySelector4";
            this.hotkeySelector4.Padding = new System.Windows.Forms.Padding(2);
            this.hotkeySelector4.Size = new System.Drawing.Size(90, 20);
            this.hotkeySelector4.TabIndex = 4;
            this.hotkeySelector4.Text = "None";
            this.hotkeySelector4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // hotkeySelector3
            // 
            this.hotkeySelector3.BackColor = System.Drawing.SystemColors.Control;
            this.hotkeySelector3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hotkeySelector3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.hotkeySelector3.key = System.Windows.Forms.Keys.None;
            this.hotkeySelector3.Location = new System.Drawing.Point(261, 69);
            this.hotkeySelector3.Name = "hotkeySelector3";
            this.hotkeySelector3.Padding = new System.Windows.Forms.Padding(2);
            this.hotkeySelector3.Size = new System.Drawing.Size(90, 20);
            this.hotkeySelector3.TabIndex = 3;
            this.hotkeySelector3.Text = "None";
            this.hotkeySelector3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // hotkeySelector2
            // 
            this.hotkeySelector2.BackColor = System.Drawing.SystemColors.Control;
            this.hotkeySelector2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hotkeySelector2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.hotkeySelector2.key = System.Windows.Forms.Keys.None;
            this.hotkeySelector2.Location = new System.Drawing.Point(261, 44);
            this.hotkeySelector2.Name = "hotkeySelector2";
            this.hotkeySelector2.Padding = new System.Windows.Forms.Padding(2);
            this.hotkeySelector2.Size = new System.Drawing.Size(90, 20);
            this.hotkeySelector2.TabIndex = 2;
            this.hotkeySelector2.Text = "None";
            this.hotkeySelector2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // hotkeySelector1
            // 
            this.hotkeySelector1.BackColor = System.Drawing.SystemColors.Control;
            this.hotkeySelector1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.hotkeySelector1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.hotkeySelector1.key = System.Windows.Forms.Keys.None;
            this.hotkeySelector1.Location = new System.Drawing.Point(261, 8);
            this.hotkeySelector1.Name = "hotkeySelector1";
            this.hotkeySelector1.Padding = new System.Windows.Forms.Padding(2);
            this.hotkeySelector1.Size = new System.Drawing.Size(90, 20);
            this.hotkeySelector1.TabIndex = 1;
            this.hotkeySelector1.Text = "None";
            this.hotkeySelector1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // imgTab
            // 
            this.imgTab.Controls.Add(this.groupBox7);
            this.imgTab.Controls.Add(this.groupBox4);
            this.imgTab.Location = new System.Drawing.Point(4, 22);
            this.imgTab.Name = "imgTab";
            this.imgTab.Size = new System.Drawing.Size(430, 439);
            this.imgTab.TabIndex = 4;
            this.imgTab.Text = "Images";
            this.imgTab.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.helpIcon2);
            this.groupBox7.Controls.Add(this.imgJpgCheckbox);
            this.groupBox7.Controls.Add(this.imgClipboardCheckbox);
            this.groupBox7.Location = new System.Drawing.Point(3, 3);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(283, 64);
            this.groupBox7.TabIndex = 1;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "General";
            // 
            // helpIcon2
            // 
            this.helpIcon2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpIcon2.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon2.BackgroundImage")));
            this.helpIcon2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon2.hoverText = null;
            this.helpIcon2.hoverTitle = null;
            this.helpIcon2.hoverWidth = 200;
            this.helpIcon2.Location = new System.Drawing.Point(261, 42);
            this.helpIcon2.Name = "helpIcon2";
            this.helpIcon2.Size = new System.Drawing.Size(16, 16);
            this.helpIcon2.TabIndex = 5;
            this.toolTip1.SetToolTip(this.helpIcon2, resources.GetString("helpIcon2.ToolTip"));
            // 
            // imgJpgCheckbox
            // 
            this.imgJpgCheckbox.AutoSize = true;
            this.imgJpgCheckbox.Location = new System.Drawing.Point(9, 42);
            this.imgJpgCheckbox.Name = "imgJpgCheckbox";
            this.imgJpgCheckbox.Size = new System.Drawing.Size(194, 17);
            this.imgJpgCheckbox.TabIndex = 2;
            this.imgJpgCheckbox.Text = "Save images as jpeg instead of png";
            this.imgJpgCheckbox.UseVisualStyleBackColor = true;
            // 
            // imgClipboardCheckbox
            // 
            this.imgClipboardCheckbox.AutoSize = true;
            this.imgClipboardCheckbox.Location = new System.Drawing.Point(9, 19);
            this.imgClipboardCheckbox.Name = "imgClipboardCheckbox";
            this.imgClipboardCheckbox.Size = new System.Drawing.Size(186, 17);
            this.imgClipboardCheckbox.TabIndex = 1;
            this.imgClipboardCheckbox.Text = "Copy link to clipboard after upload";
            this.imgClipboardCheckbox.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.helpIcon1);
            this.groupBox4.Controls.Add(this.label13);
            this.groupBox4.Controls.Add(this.imgFolderOutput);
            this.groupBox4.Controls.Add(this.imgOpenFolder);
            this.groupBox4.Controls.Add(this.imgSaveLocalCheckbox);
            this.groupBox4.Controls.Add(this.imgChangeFolder);
            this.groupBox4.Location = new System.Drawing.Point(3, 73);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(283, 99);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Local copy";
            // 
            // helpIcon1
            // 
            this.helpIcon1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpIcon1.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon1.BackgroundImage")));
            this.helpIcon1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon1.hoverText = null;
            this.helpIcon1.hoverTitle = null;
            this.helpIcon1.hoverWidth = 200;
            this.helpIcon1.Location = new System.Drawing.Point(261, 0);
            this.helpIcon1.Name = "helpIcon1";
            this.helpIcon1.Size = new System.Drawing.Size(16, 16);
            this.helpIcon1.TabIndex = 5;
            this.toolTip1.SetToolTip(this.helpIcon1, "You can keep an archive of all uploaded images\r\nthis way that are guarantied to " +
        "persist.");
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 45);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(39, 13);
            this.label13.TabIndex = 4;
            this.label13.Text = "Folder:";
            // 
            // imgFolderOutput
            // 
            this.imgFolderOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.imgFolderOutput.Location = new System.Drawing.Point(51, 42);
            this.imgFolderOutput.Name = "imgFolderOutput";
            this.imgFolderOutput.ReadOnly = true;
            this.imgFolderOutput.Size = new System.Drawing.Size(226, 20);
            this.imgFolderOutput.TabIndex = 4;
            // 
            // imgOpenFolder
            // 
            this.imgOpenFolder.Location = new System.Drawing.Point(150, 68);
            this.imgOpenFolder.Name = "imgOpenFolder";
            this.imgOpenFolder.Size = new System.Drawing.Size(127, 23);
            this.imgOpenFolder.TabIndex = 6;
            this.imgOpenFolder.Text = "Open folder";
            this.imgOpenFolder.UseVisualStyleBackColor = true;
            // 
            // imgSaveLocalCheckbox
            // 
            this.imgSaveLocalCheckbox.AutoSize = true;
            this.imgSaveLocalCheckbox.Location = new System.Drawing.Point(9, 19);
            this.imgSaveLocalCheckbox.Name = "imgSaveLocalCheckbox";
            this.imgSaveLocalCheckbox.Size = new System.Drawing.Size(219, 17);
            this.imgSaveLocalCheckbox.TabIndex = 3;
            this.imgSaveLocalCheckbox.Text = "Save a local copy of all uploaded images";
            this.imgSaveLocalCheckbox.UseVisualStyleBackColor = true;
            // 
            // imgChangeFolder
            // 
            this.imgChangeFolder.Location = new System.Drawing.Point(5, 68);
            this.imgChangeFolder.Name = "imgChangeFolder";
            this.imgChangeFolder.Size = new System.Drawing.Size(139, 23);
            this.imgChangeFolder.TabIndex = 5;
            this.imgChangeFolder.Text = "Change folder";
            this.imgChangeFolder.UseVisualStyleBackColor = true;
            // 
            // otherTab
            // 
            this.otherTab.Controls.Add(this.groupBox8);
            this.otherTab.Controls.Add(this.groupBox2);
            this.otherTab.Location = new System.Drawing.Point(4, 22);
            this.otherTab.Name = "otherTab";
            this.otherTab.Padding = new System.Windows.Forms.Padding(3);
            this.otherTab.Size = new System.Drawing.Size(430, 439);
            this.otherTab.TabIndex = 1;
            this.otherTab.Text = "Other";
            this.otherTab.UseVisualStyleBackColor = true;
            // 
            // viewLogButton
            // 
            this.viewLogButton.Location = new System.Drawing.Point(87, 175);
            this.viewLogButton.Name = "viewLogButton";
            this.viewLogButton.Size = new System.Drawing.Size(118, 23);
            this.viewLogButton.TabIndex = 6;
            this.viewLogButton.Text = "View console";
            this.viewLogButton.UseVisualStyleBackColor = true;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(6, 146);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(269, 26);
            this.label18.TabIndex = 0;
            this.label18.Text = "Various internal events and errors are logged to the console. The console can hel" +
    "p find hard to track errors.";
            // 
            // advancedSettingsButton
            // 
            this.advancedSettingsButton.Location = new System.Drawing.Point(87, 111);
            this.advancedSettingsButton.Name = "advancedSettingsButton";
            this.advancedSettingsButton.Size = new System.Drawing.Size(118, 23);
            this.advancedSettingsButton.TabIndex = 6;
            this.advancedSettingsButton.Text = "Advanced Settings";
            this.advancedSettingsButton.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 82);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(269, 26);
            this.label2.TabIndex = 0;
            this.label2.Text = "These settings will fix certain special cases. Be careful with the changes you ma" +
    "ke.";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.viewLogButton);
            this.groupBox8.Controls.Add(this.advancedSettingsButton);
            this.groupBox8.Controls.Add(this.label18);
            this.groupBox8.Controls.Add(this.openMessagesButton);
            this.groupBox8.Controls.Add(this.label2);
            this.groupBox8.Controls.Add(this.label17);
            this.groupBox8.Location = new System.Drawing.Point(6, 198);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(283, 204);
            this.groupBox8.TabIndex = 2;
            this.groupBox8.TabStop = false;
            // 
            // openMessagesButton
            // 
            this.openMessagesButton.Location = new System.Drawing.Point(89, 46);
            this.openMessagesButton.Name = "openMessagesButton";
            this.openMessagesButton.Size = new System.Drawing.Size(118, 23);
            this.openMessagesButton.TabIndex = 6;
            this.openMessagesButton.Text = "Open Messages";
            this.openMessagesButton.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(8, 16);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(269, 33);
            this.label17.TabIndex = 22;
            this.label17.Text = "You can get messages about new apps or other big updates to the website.";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.helpIcon19);
            this.groupBox2.Controls.Add(this.delayUpdateCheckbox);
            this.groupBox2.Controls.Add(this.cpuFeatureLabel);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.shortcutsCheckbox);
            this.groupBox2.Controls.Add(this.schemeCheckbox);
            this.groupBox2.Controls.Add(this.runOnStartCheckBox);
            this.groupBox2.Controls.Add(this.updateonstartCheckBox);
            this.groupBox2.Controls.Add(this.updateButton);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.chromiumVersionLabel);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.alt1VersionLabel);
            this.groupBox2.Location = new System.Drawing.Point(6, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(283, 189);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Installation info";
            // 
            // helpIcon19
            // 
            this.helpIcon19.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpIcon19.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon19.BackgroundImage = global::Velrorel.Alt1.Properties.Resources.helpicon;
            this.helpIcon19.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon19.hoverText = null;
            this.helpIcon19.hoverTitle = null;
            this.helpIcon19.hoverWidth = 200;
            this.helpIcon19.Location = new System.Drawing.Point(261, 122);
            this.helpIcon19.Name = "helpIcon19";
            this.helpIcon19.Size = new System.Drawing.Size(16, 16);
            this.helpIcon19.TabIndex = 6;
            this.toolTip1.SetToolTip(this.helpIcon19, resources.GetString("helpIcon19.ToolTip"));
            // 
            // delayUpdateCheckbox
            // 
            this.delayUpdateCheckbox.AutoSize = true;
            this.delayUpdateCheckbox.Location = new System.Drawing.Point(9, 122);
            this.delayUpdateCheckbox.Name = "delayUpdateCheckbox";
            this.delayUpdateCheckbox.Size = new System.Drawing.Size(143, 17);
            this.delayUpdateCheckbox.TabIndex = 4;
            this.delayUpdateCheckbox.Text = "Delay automatic updates";
            this.delayUpdateCheckbox.UseVisualStyleBackColor = true;
            // 
            // cpuFeatureLabel
            // 
            this.cpuFeatureLabel.AutoSize = true;
            this.cpuFeatureLabel.Location = new System.Drawing.Point(147, 168);
            this.cpuFeatureLabel.Name = "cpuFeatureLabel";
            this.cpuFeatureLabel.Size = new System.Drawing.Size(87, 13);
            this.cpuFeatureLabel.TabIndex = 17;
            this.cpuFeatureLabel.Text = "SIMD extensions";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 168);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(98, 13);
            this.label9.TabIndex = 16;
            this.label9.Text = "Image Acceleration";
            // 
            // shortcutsCheckbox
            // 
            this.shortcutsCheckbox.AutoSize = true;
            this.shortcutsCheckbox.Location = new System.Drawing.Point(9, 42);
            this.shortcutsCheckbox.Name = "shortcutsCheckbox";
            this.shortcutsCheckbox.Size = new System.Drawing.Size(238, 17);
            this.shortcutsCheckbox.TabIndex = 2;
            this.shortcutsCheckbox.Text = "Add app shortcuts to the windows start menu";
            this.shortcutsCheckbox.UseVisualStyleBackColor = true;
            // 
            // schemeCheckbox
            // 
            this.schemeCheckbox.AutoSize = true;
            this.schemeCheckbox.Location = new System.Drawing.Point(9, 65);
            this.schemeCheckbox.Name = "schemeCheckbox";
            this.schemeCheckbox.Size = new System.Drawing.Size(167, 17);
            this.schemeCheckbox.TabIndex = 3;
            this.schemeCheckbox.Text = "Enable \"alt1:\" links in browser";
            this.schemeCheckbox.UseVisualStyleBackColor = true;
            // 
            // runOnStartCheckBox
            // 
            this.runOnStartCheckBox.AutoSize = true;
            this.runOnStartCheckBox.Location = new System.Drawing.Point(9, 19);
            this.runOnStartCheckBox.Name = "runOnStartCheckBox";
            this.runOnStartCheckBox.Size = new System.Drawing.Size(152, 17);
            this.runOnStartCheckBox.TabIndex = 1;
            this.runOnStartCheckBox.Text = "Run Alt1 on system startup";
            this.runOnStartCheckBox.UseVisualStyleBackColor = true;
            // 
            // updateonstartCheckBox
            // 
            this.updateonstartCheckBox.AutoSize = true;
            this.updateonstartCheckBox.Location = new System.Drawing.Point(9, 99);
            this.updateonstartCheckBox.Name = "updateonstartCheckBox";
            this.updateonstartCheckBox.Size = new System.Drawing.Size(163, 17);
            this.updateonstartCheckBox.TabIndex = 4;
            this.updateonstartCheckBox.Text = "Check for updates on startup";
            this.updateonstartCheckBox.UseVisualStyleBackColor = true;
            // 
            // updateButton
            // 
            this.updateButton.Location = new System.Drawing.Point(195, 95);
            this.updateButton.Name = "updateButton";
            this.updateButton.Size = new System.Drawing.Size(82, 23);
            this.updateButton.TabIndex = 5;
            this.updateButton.Text = "Check now";
            this.updateButton.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 155);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(100, 13);
            this.label10.TabIndex = 14;
            this.label10.Text = "Browser (Chromium)";
            // 
            // chromiumVersionLabel
            // 
            this.chromiumVersionLabel.AutoSize = true;
            this.chromiumVersionLabel.Location = new System.Drawing.Point(147, 155);
            this.chromiumVersionLabel.Name = "chromiumVersionLabel";
            this.chromiumVersionLabel.Size = new System.Drawing.Size(88, 13);
            this.chromiumVersionLabel.TabIndex = 15;
            this.chromiumVersionLabel.Text = "ChromiumVersion";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 142);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(100, 13);
            this.label8.TabIndex = 8;
            this.label8.Text = "Alt1 Toolkit version:";
            // 
            // alt1VersionLabel
            // 
            this.alt1VersionLabel.AutoSize = true;
            this.alt1VersionLabel.Location = new System.Drawing.Point(147, 142);
            this.alt1VersionLabel.Name = "alt1VersionLabel";
            this.alt1VersionLabel.Size = new System.Drawing.Size(60, 13);
            this.alt1VersionLabel.TabIndex = 9;
            this.alt1VersionLabel.Text = "Alt1Version";
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 32000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ReshowDelay = 100;
            this.toolTip1.ShowAlways = true;
            // 
            // SettingsWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(462, 489);
            this.Controls.Add(this.tabControl);
            this.DoubleBuffered = true;
            this.Icon = global::Velrorel.Alt1.Properties.Resources.icon;
            this.MinimumSize = new System.Drawing.Size(428, 444);
            this.Name = "SettingsWindow";
            this.Text = "Alt1 Settings";
            this.TopMost = true;
            this.tabControl.ResumeLayout(false);
            this.appTab.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.installedAppsTable)).EndInit();
            this.appBox.ResumeLayout(false);
            this.appBox.PerformLayout();
            this.domainBox.ResumeLayout(false);
            this.domainBox.PerformLayout();
            this.tabCapture.ResumeLayout(false);
            this.tabCapture.PerformLayout();
            this.presetTab.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.presetGroupBox.ResumeLayout(false);
            this.presetGroupBox.PerformLayout();
            this.hotkeysTab.ResumeLayout(false);
            this.hotkeysTab.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.imgTab.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.otherTab.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage appTab;
        private System.Windows.Forms.TabPage otherTab;
        private customControls.RowGridView installedAppsTable;
        private System.Windows.Forms.GroupBox domainBox;
        private System.Windows.Forms.CheckBox pixelEventsCheckBox;
        private System.Windows.Forms.CheckBox pixelAccessCheckBox;
        private System.Windows.Forms.GroupBox appBox;
        private System.Windows.Forms.TabPage presetTab;
        private System.Windows.Forms.GroupBox presetGroupBox;
        private System.Windows.Forms.Button deletePresetButton;
        private System.Windows.Forms.Button ChangePresetNameButton;
        private System.Windows.Forms.TextBox presetNameTextBox;
        private System.Windows.Forms.Button newPresetButton;
        private System.Windows.Forms.CheckBox tooltipCheckBox;
        private System.Windows.Forms.CheckBox addressbarCheckBox;
        private System.Windows.Forms.TabPage hotkeysTab;
        private System.Windows.Forms.Label label3;
        private customControls.HotkeySelector hotkeySelector2;
        private System.Windows.Forms.Label label4;
        private customControls.HotkeySelector hotkeySelector1;
        private System.Windows.Forms.CheckBox snapResizeCheckBox;
        private System.Windows.Forms.CheckBox runOnStartCheckBox;
        private System.Windows.Forms.Button savePresetButton;
        private System.Windows.Forms.Button loadPresetButton;
        private System.Windows.Forms.Label label7;
        private customControls.HotkeySelector hotkeySelector3;
        private System.Windows.Forms.Label alt1VersionLabel;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label chromiumVersionLabel;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox pinnedCheckbox;
        private System.Windows.Forms.CheckBox allowPinCheckbox;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button updateButton;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox skinDropDown;
        private System.Windows.Forms.CheckBox titlebarCheckbox;
        private System.Windows.Forms.Button skinFolderButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private HelpIcon helpIcon3;
        private HelpIcon helpIcon7;
        private HelpIcon helpIcon10;
        private HelpIcon helpIcon11;
        private HelpIcon helpIcon12;
        private HelpIcon helpIcon13;
        private HelpIcon helpIcon14;
        private System.Windows.Forms.CheckBox updateonstartCheckBox;
        private System.Windows.Forms.TabPage imgTab;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox imgFolderOutput;
        private System.Windows.Forms.Button imgOpenFolder;
        private System.Windows.Forms.CheckBox imgSaveLocalCheckbox;
        private System.Windows.Forms.Button imgChangeFolder;
        private System.Windows.Forms.CheckBox imgClipboardCheckbox;
        private System.Windows.Forms.GroupBox groupBox7;
        private HelpIcon helpIcon2;
        private System.Windows.Forms.CheckBox imgJpgCheckbox;
        private HelpIcon helpIcon1;
        private System.Windows.Forms.CheckBox rightclickCheckbox;
        private System.Windows.Forms.GroupBox groupBox1;
        private HelpIcon helpIcon6;
        private System.Windows.Forms.ComboBox playerComboBox;
        private System.Windows.Forms.ComboBox objectComboBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox schemeCheckbox;
        private System.Windows.Forms.TabPage tabCapture;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.RadioButton radioDesktop;
        private System.Windows.Forms.RadioButton radioDirectX;
        private System.Windows.Forms.Panel CaptureTestPanel;
        private System.Windows.Forms.CheckBox compatAutoCheckbox;
        private System.Windows.Forms.ListBox presetList;
        private HelpIcon helpIcon4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox presetLinkDropdown;
        private System.Windows.Forms.Label label11;
        private customControls.HotkeySelector hotkeySelector4;
        private System.Windows.Forms.Label label14;
        private customControls.HotkeySelector hotkeySelector5;
        private HelpIcon helpIcon17;
        private HelpIcon helpIcon16;
        private HelpIcon helpIcon15;
        private HelpIcon helpIcon5;
        private HelpIcon helpIcon18;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox detectionMessage;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Button openMessagesButton;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.CheckBox shortcutsCheckbox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button advancedSettingsButton;
        private System.Windows.Forms.RadioButton radioOpenGL;
        private System.Windows.Forms.CheckBox captureScalingCheckbox;
        private HelpIcon helpIcon9;
        private HelpIcon helpIcon8;
        private System.Windows.Forms.Button addMissingAppsButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox toolbarCheckbox;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.CheckBox toolbarStyleCheckbox;
        private System.Windows.Forms.LinkLabel moreinfoLabel;
        private System.Windows.Forms.DataGridViewImageColumn appIconColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn appNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn appDomainColumn;
        private System.Windows.Forms.DataGridViewButtonColumn openAppColumn;
        private System.Windows.Forms.DataGridViewButtonColumn settingsColumn;
        private System.Windows.Forms.DataGridViewButtonColumn deleteColumn;
        private System.Windows.Forms.CheckedListBox linkedWindowMulti;
        private System.Windows.Forms.Label cpuFeatureLabel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox delayUpdateCheckbox;
        private HelpIcon helpIcon19;
        private System.Windows.Forms.Button viewLogButton;
        private System.Windows.Forms.Label label18;
    }
}
