/*
 * Builds the tabbed settings form, fills every control from Config.current, and writes each user
 * change straight back into that shared config object, usually followed by Invalidate or a refresh
 * call on the toolbar, skins, capture instances or update helpers so the change takes effect. Only
 * one form lives at a time in currentWindow; ShowSettings creates or focuses it on the main
 * thread, and the FormClosed handler clears it. The Draw methods repaint one section each from
 * config, and DrawApplist raises the drawing flag so DrawAppData, which derives selectedApp from
 * the grid selection, waits until the rows are rebuilt. Capture diagnostics run on a background
 * task and hand their text, preview image and GL info back to the UI thread through BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Velrorel.Alt1.BoundObject;
using Velrorel.Alt1.customControls;
using Velrorel.Alt1.Properties;
using Velrorel.Alt1.Wpf;
using Velrorel.Alt1.WindowCapture;
using Velrorel.Alt1.menus;

namespace Velrorel.Alt1
{
    /// <summary>
    /// Single-instance form reached through the static ShowSettings and CloseSettings members; most
    /// control handlers use Click rather than CheckedChanged, so the Draw methods can set Checked
    /// from config without writing the value back.
    /// </summary>
    public class SettingsWindow : Form
    {

        /// <summary>
        /// The open window, or null; _ShowSettings reuses it instead of building a second form, and
        /// the FormClosed handler resets it so the next call builds a fresh one.
        /// </summary>
        public static SettingsWindow currentWindow = null;

        /// <summary>
        /// App whose bookmark options and host permissions the lower group boxes edit; DrawAppData
        /// recomputes it from the grid selection and leaves it null when no app row is selected,
        /// which is why every permission handler returns early on null.
        /// </summary>
        public AppConfig selectedApp = null;
        /// <summary>
        /// Folder whose subfolders and bookmarks the app grid shows; starts at the config root and
        /// changes only through BrowseFolder.
        /// </summary>
        BookmarkFolder currentFolder = Config.current.rootfolder;
        /// <summary>
        /// Key into Config.current.presets that the preset buttons act on; DrawPresets replaces a
        /// key that no longer exists with the first preset, or with the empty string when there are
        /// none.
        /// </summary>
        string selectedPreset = "";
        /// <summary>
        /// Handle picked in the linked-window list, or IntPtr.Zero; every lookup in
        /// RsInstance.instances falls back to RsInstance.Default when this handle is not
        /// registered.
        /// </summary>
        IntPtr selectedHwnd = IntPtr.Zero;
        private Alt1ApplicationContext appcontext;
        /// <summary>
        /// True while DrawApplist rebuilds the grid; clearing and adding rows raises
        /// SelectionChanged, and this flag makes DrawAppData ignore those calls until the rebuild
        /// ends.
        /// </summary>
        private bool drawing;

        /// <summary>
        /// Item held in the linked-window CheckedListBox; the list shows ToString, so name is the
        /// visible text, and hwnd is what identifies an item from one refresh to the next.
        /// </summary>
        class LinkableWindow
        {
            public string name;
            /// <summary>
            /// Set by _DrawHookWindowSelect to 0, 1 or 2: one point when RsInstance.IsRsHwnd
            /// matches the window and one when it is linked, so a matched and linked window gets 2.
            /// </summary>
            public int order;

            public IntPtr hwnd;
            public bool linked;

            public override string ToString()
            {
                return this.name;
            }
        }

        /// <summary>
        /// Reference images that DrawCaptureTask searches for in the captured frame; finding either
        /// one is reported as working image detection. They are static, so the conversion to
        /// ImageBuffer happens once per process.
        /// </summary>
        private static ImageBuffer homeporticon1 = ScreenReader.BitmapToByteArray(Resources.matchhomeport1);
        private static ImageBuffer homeporticon2 = ScreenReader.BitmapToByteArray(Resources.matchhomeport2);
        /// <summary>
        /// Lib.TimeJs value until which check toggles in the linked-window list are reverted;
        /// LinkedWindowMulti_MouseDown sets it and LinkedWindowMulti_ItemCheck reads it.
        /// </summary>
        private long ignoreLinkedWndToggle = 0;
        /// <summary>
        /// Lets only one DrawCaptureTask run at a time; a task started by DrawCapture while this is
        /// set (1) returns at once, so timer ticks do not stack up captures.
        /// </summary>
        private int currentlyDrawingCapture = 0;

        /// <summary>
        /// Attaches a handler to each control that writes Config.current, then calls DrawAll last
        /// to load every control; InitializeComponent has to run first because the handlers
        /// reference the designer fields.
        /// </summary>
        public SettingsWindow()
        {

            // Kept so the pinning checkbox can ask the application context to redraw permissions.
            this.appcontext = Program.context;
            InitializeComponent();

            // These tag strings are what installedAppsTable_CellClick compares against to tell the
            // Settings, Delete and Open button columns apart.
            this.settingsColumn.Tag = "Settings";
            this.deleteColumn.Tag = "Delete";
            this.openAppColumn.Tag = "Open";

            // A copy not installed through Squirrel gets " (standalone)" after the release string.
            this.alt1VersionLabel.Text = Constants.releaseString + (SquirrelUpdateWindow.isInstalled ? "" : " (standalone)");


            this.chromiumVersionLabel.Text = CefSharp.Cef.ChromiumVersion;

            // The config switch ORs in vector_disabled so "disabled" wins over any detected AVX256
            // or SSE128 flag; with none of the three flags set the label reads "software".
            var cpufeat = Alt1Native.CpuFeatures();
            if (Config.current.disableCpuVectorAccelleration)
            {
                cpufeat |= Alt1Native.CpuFeatureFlags.vector_disabled;
            }

            string cputext = "software";
            if (cpufeat.HasFlag(Alt1Native.CpuFeatureFlags.vector_disabled))
            {
                cputext = "disabled";
            }
            else if (cpufeat.HasFlag(Alt1Native.CpuFeatureFlags.using_mm256))
            {
                cputext = "AVX256";
            }
            else if (cpufeat.HasFlag(Alt1Native.CpuFeatureFlags.using_mm128))
            {
                cputext = "SSE128";
            }

            this.cpuFeatureLabel.Text = cputext;
            // The tooltip lists the full flag set, while the label shows only the strongest mode
            // picked above.
            this.toolTip1.SetToolTip(this.cpuFeatureLabel, "CPU capabilities: " + cpufeat.ToString());

            // Queried before DrawAll, whose DrawOther shows Config.current.runOnStartup and
            // schemeInstalled in the checkboxes.
            SquirrelUpdateWindow.GetRunOnStart(false);
            SquirrelUpdateWindow.GetSchemeInstalled();

            



            // Clearing currentWindow lets the next ShowSettings call build a new form; config is
            // invalidated once more as the window closes.
            this.FormClosed += delegate (object sender, FormClosedEventArgs e)
            {
                currentWindow = null;
                Config.current.Invalidate();
            };

            this.titlebarCheckbox.Click += delegate
            {
                // Checked selects the layout with a title bar, unchecked the transparent layout
                // with buttons; DrawNisSettings reads it back the same way.
                Config.current.defaultLayout = this.titlebarCheckbox.Checked ? NisWindowLayout.WithTitle : NisWindowLayout.TransparentWithButtons;
            };

            // When SkinManager.SetSkin returns false, a warning balloon appears and
            // DrawNisSettings rebuilds the dropdown from Config.current.skinId; otherwise the
            // "Skin changed" balloon follows.
            this.skinDropDown.SelectionChangeCommitted += delegate
            {
                string skin = skinDropDown.SelectedItem.ToString();
                if (!SkinManager.SetSkin(skin))
                {
                    Alt1.IconManager.trayIcon.ShowBalloonTip(2000, "Failed to load skin", "An error occured while loading this skin. Some files might be missing.", ToolTipIcon.Warning);
                    DrawNisSettings();
                    return;
                }

                Alt1.IconManager.trayIcon.ShowBalloonTip(2000, "Skin changed to '" + skin + "'", "Reload any open apps to update their skins.", ToolTipIcon.None);
            };

            this.skinFolderButton.Click += delegate
            {
                // Opens the skin folder in Explorer.
                Process.Start("explorer.exe", SkinManager.skinFolder);
            };

            this.snapResizeCheckBox.Click += delegate
            {
                Config.current.snapResize = snapResizeCheckBox.Checked;
            };

            this.allowPinCheckbox.Click += delegate
            {
                Config.current.allowPinning = allowPinCheckbox.Checked;
                // Turning pinning on or off changes what apps may do, so the application context
                // redraws permissions right away.
                appcontext.DrawPermissions();
            };

            this.rightclickCheckbox.Click += delegate
            {
                Config.current.rightclickDetect = rightclickCheckbox.Checked;
            };

            this.toolbarCheckbox.Click += delegate
            {
                Config.current.showToolbar = toolbarCheckbox.Checked;
                // FixState applies the new toolbar visibility to the running toolbar.
#if WPF
                Velrorel.Alt1.Wpf.Alt1Toolbar.FixState();
#endif
            };


            this.toolbarStyleCheckbox.Click += delegate
            {
                // Checked stores Transparent and unchecked stores Opaque; DrawOther shows the
                // box as checked only for Transparent.
                Config.current.toolbarStyle = this.toolbarStyleCheckbox.Checked ? ToolbarStyle.Transparent : ToolbarStyle.Opaque;
#if WPF
                Velrorel.Alt1.Wpf.Alt1Toolbar.SetStyleTS();
#endif
            };

            // The fps, ping and world checkboxes all re-time the toolbar; only the fps counter
            // also calls RsInstance.FixFpsCaps.
            this.fpscounterCheckbox.Click += delegate (object s, EventArgs e)
            {
                Config.current.showFps = fpscounterCheckbox.Checked;
#if WPF
                Velrorel.Alt1.Wpf.Alt1Toolbar.FixFpsTimerTS();
#endif
                RsInstance.FixFpsCaps();
            };
            this.pingdisplayCheckbox.Click += delegate (object s, EventArgs e)
            {
                Config.current.showPing = pingdisplayCheckbox.Checked;
#if WPF
                Velrorel.Alt1.Wpf.Alt1Toolbar.FixFpsTimerTS();
#endif
            };
            this.worldDisplayCheckbox.Click += delegate (object s, EventArgs e)
            {
                Config.current.showWorld = worldDisplayCheckbox.Checked;
#if WPF
                Velrorel.Alt1.Wpf.Alt1Toolbar.FixFpsTimerTS();
#endif
            };

            // Enter in the name box clicks "Set name"; marking the key handled keeps the carriage
            // return out of the text box.
            this.presetNameTextBox.KeyPress += delegate (object sender, KeyPressEventArgs e)
            {
                if (e.KeyChar == '\r')
                {
                    this.ChangePresetNameButton.PerformClick();
                    e.Handled = true;
                }
            };

            this.newPresetButton.Click += delegate
            {
                // NewPreset returns the key of the preset it creates, and that key becomes the
                // selection before the list is redrawn.
                selectedPreset = Config.current.NewPreset();
                DrawPresets();
            };

            this.ChangePresetNameButton.Click += delegate
            {
                // An empty name is ignored. The new text becomes selectedPreset before
                // ChangePresetName runs with the old and new keys, then the list is redrawn.
                if (this.presetNameTextBox.Text == "")
                    return;
                var oldname = selectedPreset;
                selectedPreset = this.presetNameTextBox.Text;
                Config.current.ChangePresetName(oldname, selectedPreset);
                DrawPresets();
            };

            this.deletePresetButton.Click += delegate
            {
                // DrawPresets afterwards moves the selection to the first remaining preset when
                // the deleted key is gone.
                Config.current.DeletePreset(selectedPreset);
                DrawPresets();
            };

            this.loadPresetButton.Click += delegate
            {
                Config.current.LoadPreset(selectedPreset);
            };

            this.savePresetButton.Click += delegate
            {
                Config.current.SavePreset(selectedPreset);
            };

            // Reads the clicked item directly; clicking empty space gives a null SelectedItem,
            // which DrawPresets turns into the first preset.
            this.presetList.Click += delegate (object s, EventArgs e) {
                selectedPreset = (string)this.presetList.SelectedItem;
                DrawPresets();
            };

            // Stores the chosen in-game preset name as the activator, and only for a selected
            // preset that exists in the dictionary.
            this.presetLinkDropdown.SelectionChangeCommitted += delegate (object s, EventArgs e) {
                if (selectedPreset != null && Config.current.presets.ContainsKey(selectedPreset))
                {
                    Config.current.presets[selectedPreset].activator = presetLinkDropdown.Text;
                    Config.current.Invalidate();
                }
            };

            // The four permission boxes write through GetHostConfig, so the flags belong to the
            // app's host, and DrawAppData titles the box with that host.
            this.pixelAccessCheckBox.Click += delegate
            {
                if (selectedApp == null) return;
                selectedApp.GetHostConfig().SetPermission(Permission.Pixel, pixelAccessCheckBox.Checked);
            };

            this.pixelEventsCheckBox.Click += delegate
            {
                if (selectedApp == null) return;
                selectedApp.GetHostConfig().SetPermission(Permission.Gamestate, pixelEventsCheckBox.Checked);
            };
            this.tooltipCheckBox.Click += delegate
            {
                if (selectedApp == null) return;
                selectedApp.GetHostConfig().SetPermission(Permission.Overlay, tooltipCheckBox.Checked);
            };
            this.gpuApiCheckBox.Click += delegate
            {
                if (selectedApp == null) return;
                selectedApp.GetHostConfig().SetPermission(Permission.GLApi, this.gpuApiCheckBox.Checked);
            };

            // Address bar and pinning are stored on the AppConfig itself rather than on its host.
            this.addressbarCheckBox.Click += delegate
            {
                if (selectedApp == null) return;
                selectedApp.showAddress = addressbarCheckBox.Checked;
            };

            this.pinnedCheckbox.Click += delegate
            {
                if (selectedApp == null) return;
                selectedApp.pinned = pinnedCheckbox.Checked;
            };

            // Any selection change repaints the permission and bookmark boxes; DrawAppData skips
            // these calls while DrawApplist is rebuilding.
            // Not CurrentCellChanged: under Mono a click raises it before the clicked row is
            // selected, and the boxes showed the row selected before.
            this.installedAppsTable.SelectionChanged += delegate
            {
                DrawAppData();
            };

            // RowGridView supplies rowOrderChanged for rows dragged to a new position; the other
            // events are standard grid events.
            installedAppsTable.CellClick += installedAppsTable_CellClick;
            installedAppsTable.UserDeletedRow += installedAppsTable_UserDeletedRow;
            installedAppsTable.rowOrderChanged += InstalledAppsTable_rowOrderChanged;
            installedAppsTable.CellDoubleClick += InstalledAppsTable_CellDoubleClick;

            this.addMissingAppsButton.Click += delegate (object s, EventArgs e) {
                // The install task goes to Lib.Forget instead of being awaited, and the grid is
                // not redrawn here.
                Lib.Forget(Alt1Commands.InstallDefaultApps());
            };

            this.playerComboBox.SelectionChangeCommitted += delegate
            {
                // Each dropdown item carries an AppConfig, a WebsiteRequestHandler or null for
                // "None"; handlerchanged picks the config call by that runtime type.
                handlerchanged("player", ((DropDownItem)playerComboBox.SelectedItem).value);
            };

            this.objectComboBox.SelectionChangeCommitted += delegate
            {
                handlerchanged("object", ((DropDownItem)objectComboBox.SelectedItem).value);
            };



            this.launcherRefreshButton.Click += delegate (object sender, EventArgs e)
            {
                Lib.Forget(LoadLauncherAccounts());
            };

            // Launch and start-menu clicks in the launcher grid are handled by
            // LauncherAccounts_CellClick, which tells columns apart by reference, not by this tag.
            this.launcherAccounts.CellClick += LauncherAccounts_CellClick;
            this.launcherLoginButtonColumn.Tag = "Launch";


            this.runOnStartCheckBox.Click += delegate
            {
                // After SetRunOnStart the box is reset from Config.current.runOnStartup, so it
                // shows the value that was stored rather than just the click.
                SquirrelUpdateWindow.SetRunOnStart(this.runOnStartCheckBox.Checked);
                this.runOnStartCheckBox.Checked = Config.current.runOnStartup;
            };

            this.schemeCheckbox.Click += delegate (object s, EventArgs e)
            {
                // Same pattern as run-on-start: the box is reset from
                // Config.current.schemeInstalled after SetScheme.
                SquirrelUpdateWindow.SetScheme(this.schemeCheckbox.Checked);
                this.schemeCheckbox.Checked = Config.current.schemeInstalled;
            };

            this.shortcutsCheckbox.Click += delegate (object s, EventArgs e)
            {
                Config.current.startmenuAppShortcuts = this.shortcutsCheckbox.Checked;
                // FixStartMenuExtras applies the new start-menu shortcut setting.
                SquirrelUpdateWindow.FixStartMenuExtras(false);
            };

            this.updateonstartCheckBox.Click += delegate
            {
                Config.current.checkUpdatesOnStart = this.updateonstartCheckBox.Checked;
                // The track dropdown is enabled only for an installed copy that checks on start,
                // the same rule DrawOther uses.
                this.updateTrackDropdown.Enabled = SquirrelUpdateWindow.isInstalled && Config.current.checkUpdatesOnStart;
                Config.current.Invalidate();
            };



            this.updateTrackDropdown.SelectedValueChanged += delegate
            {
                // Any selection that is not a DropDownItem, including null, stores track 0.
                Config.current.updateTrack = this.updateTrackDropdown.SelectedItem is DropDownItem item ? (SquirrelUpdateTrack)item.value : 0;
                Config.current.Invalidate();
            };
            // Each item's value is the SquirrelUpdateTrack that DrawOther matches against
            // Config.current.updateTrack to pick the selection.
            this.updateTrackDropdown.Items.Add(new DropDownItem("Normal", SquirrelUpdateTrack.Normal));
            this.updateTrackDropdown.Items.Add(new DropDownItem("Delayed", SquirrelUpdateTrack.Slow));
            this.updateTrackDropdown.Items.Add(new DropDownItem("Preview", SquirrelUpdateTrack.Preview));

            this.updateButton.Click += delegate
            {
                // The update check runs without being awaited.
                Lib.Forget(SquirrelUpdateWindow.CheckForUpdateAsync(true));
            };

            // Turning the GL API on also switches captureMethod to Alt1Gl; turning it off leaves
            // the capture method unchanged. UpdateVelrorelConfig then runs unawaited.
            this.openglCheckbox.Click += delegate (object s, EventArgs e)
            {
                Config.current.experimentalEnableGlApi = this.openglCheckbox.Checked;
                if (Config.current.experimentalEnableGlApi)
                {
                    Config.current.captureMethod = CaptureMethod.Alt1Gl;
                }
                Lib.Forget(Config.current.UpdateVelrorelConfig());
            };

            this.glMoreInfoLink.Click += delegate {
                Lib.OpenBrowser(Constants.httpOrigin + "/help_alt1_glapi");
            };

            this.openMessagesButton.Click += delegate
            {
                NewsWindow.Create();
            };

            this.advancedSettingsButton.Click += delegate
            {
                SettingsAdvanced.ShowWindow();
            };

            this.viewLogButton.Click += delegate
            {
                Output.Create();
            };

            this.imgSaveLocalCheckbox.Click += delegate
            {
                Config.current.imgSaveLocal = this.imgSaveLocalCheckbox.Checked;
            };

            this.imgChangeFolder.Click += this.imgChangeFolder_Click;

            this.imgOpenFolder.Click += delegate
            {
                // Opens the save directory through the shell.
                Process.Start(Config.current.imgSaveDirectory);
            };

            this.imgClipboardCheckbox.Click += delegate
            {
                Config.current.imgPasteClipboard = this.imgClipboardCheckbox.Checked;
            };

            this.imgJpgCheckbox.Click += delegate
            {
                Config.current.imgSaveJpg = this.imgJpgCheckbox.Checked;
            };

            // Each selector reports the new binding, or null when cleared; the live binding goes
            // into the matching static slot on Alt1ApplicationContext, and the stored config value
            // is its keys, or Keys.None for null.
            this.hotkeySelector1.callback = delegate (BoundHotkey keys)
            {
                Alt1ApplicationContext.hotkey1 = keys;
                Config.current.hotkey1 = keys == null ? (int)Keys.None : (int)keys.keys;
                Config.current.Invalidate();
            };
            this.hotkeySelector2.callback = delegate (BoundHotkey keys)
            {
                Alt1ApplicationContext.hotkey2 = keys;
                Config.current.hotkey2 = keys == null ? (int)Keys.None : (int)keys.keys;
                Config.current.Invalidate();
            };
            this.hotkeySelector3.callback = delegate (BoundHotkey keys)
            {
                Alt1ApplicationContext.hotkey3 = keys;
                Config.current.hotkey3 = keys == null ? (int)Keys.None : (int)keys.keys;
                Config.current.Invalidate();
            };
            this.hotkeySelector4.callback = delegate (BoundHotkey keys)
            {
                Alt1ApplicationContext.hotkey4 = keys;
                Config.current.hotkey4 = keys == null ? (int)Keys.None : (int)keys.keys;
                Config.current.Invalidate();
            };
            this.hotkeySelector5.callback = delegate (BoundHotkey keys)
            {
                Alt1ApplicationContext.hotkey5 = keys;
                Config.current.hotkey5 = keys == null ? (int)Keys.None : (int)keys.keys;
                Config.current.Invalidate();
            };



            // MouseDown fires before the CheckOnClick toggle raises ItemCheck, so a click on an
            // item's text can arm ignoreLinkedWndToggle before the check state would change.
            linkedWindowMulti.MouseDown += LinkedWindowMulti_MouseDown;
            linkedWindowMulti.ItemCheck += LinkedWindowMulti_ItemCheck;

            this.captureScalingCheckbox.Click += delegate (object s, EventArgs e) {
                // Checked stores 1f and unchecked -1f; DrawCapture shows the box checked for any
                // value other than -1f, and SetScaleAll re-applies scaling to all instances.
                Config.current.overrideScale = captureScalingCheckbox.Checked ? 1f : -1f;
                RsInstance.SetScaleAll(true);
            };
            this.compatAutoCheckbox.Click += delegate (object s, EventArgs e) {
                Config.current.compatibleAutoToggle = this.compatAutoCheckbox.Checked;
                Config.current.Invalidate();
            };

            // Clicking the preview image forces an immediate diagnostics refresh.
            this.CaptureTestPanel.Click += delegate (object s, EventArgs e) {
                DrawCapture();
            };

            // Each radio's Tag holds its CaptureMethod, which CaptureChanged reads back when the
            // button is clicked.
            this.radioDesktop.Tag = CaptureMethod.Desktop;
            this.radioDesktop.Click += CaptureChanged;
            this.radioDirectX.Tag = CaptureMethod.DirectX;
            this.radioDirectX.Click += CaptureChanged;
            this.radioOpenGL.Tag = CaptureMethod.OpenGL;
            this.radioOpenGL.Click += CaptureChanged;
            this.radioAlt1Gl.Tag = CaptureMethod.Alt1Gl;
            this.radioAlt1Gl.Click += CaptureChanged;

            this.moreinfoLabel.Click += delegate (object s, EventArgs e) {
                Lib.OpenBrowser(Constants.httpOrigin + "/help_alt1_capture");
            };

            this.glResetButton.Click += GlResetButton_Click;

            // Refreshes the capture diagnostics every 500 ms, but only while the Capture tab is
            // selected; FormClosing stops the timer so it stops ticking for a closed form.
            System.Windows.Forms.Timer captTimer = new System.Windows.Forms.Timer();
            captTimer.Tick += (s, e) =>
            {
                if (settingsTabs.SelectedTab == tabCapture)
                {
                    this.DrawCapture();
                }
            };
            captTimer.Interval = 500;
            captTimer.Start();
            this.FormClosing += (s, e) => captTimer.Stop();

            // Switching to the Capture tab refreshes at once instead of waiting up to one timer
            // interval.
            this.settingsTabs.Selected += (s, e) => {
                if (settingsTabs.SelectedTab == tabCapture)
                {
                    this.DrawCapture();
                }
            };



            // DoubleBuffered is a protected property on Panel, so it is set through reflection to
            // cut flicker when the preview image is swapped on every refresh.
            typeof(Panel).InvokeMember("DoubleBuffered", BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic, null, CaptureTestPanel, new object[] { true });

            DrawAll();
        }

        /// <summary>
        /// A null value clears the handler; otherwise the runtime type chooses the app or web
        /// variant. The three tests are independent, so a value of any other type changes nothing.
        /// </summary>
        private void handlerchanged(string handler, object newvalue)
        {
            if (newvalue == null)
            {
                Config.current.MakeMainHandlerEmpty(handler);
            }
            if (newvalue is AppConfig app)
            {
                Config.current.MakeMainHandler(handler, app);
            }
            if (newvalue is WebsiteRequestHandler web)
            {
                Config.current.MakeMainHandlerWeb(handler, web.handlerUrl);
            }
        }

        /// <summary>
        /// Ends the GL session of the selected linked window's hooks, or of the default instance
        /// when the selection is not a registered window.
        /// </summary>
        private void GlResetButton_Click(object sender, EventArgs e)
        {
            if (!RsInstance.instances.TryGetValue(selectedHwnd, out RsInstance i)) i = RsInstance.Default;

            i.hooks.KillGlSession();
        }

        /// <summary>
        /// Left clicks to the right of the 18-pixel check box column block toggles for the next 500
        /// Lib.TimeJs units, so clicking a window's name selects it without linking or unlinking
        /// it.
        /// </summary>
        private void LinkedWindowMulti_MouseDown(object sender, MouseEventArgs e)
        {
            const int btnwidth = 18;

            if (e.Button == MouseButtons.Left && e.X > btnwidth)
            {
                this.ignoreLinkedWndToggle = Lib.TimeJs() + 500;
            }
        }

        /// <summary>
        /// Refreshes diagnostics first so selectedHwnd follows the click. While the block from
        /// MouseDown is active, the new state is set back to the current one, which cancels the
        /// toggle. Otherwise the window is linked or unlinked through RsInstance, and nothing
        /// happens when the link state already matches the requested one.
        /// </summary>
        private void LinkedWindowMulti_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            this.DrawCapture();

            if (ignoreLinkedWndToggle > Lib.TimeJs())
            {
                e.NewValue = e.CurrentValue;
                return;
            }

            var wnd = (LinkableWindow)this.linkedWindowMulti.Items[e.Index];
            var newLinked = e.NewValue == CheckState.Checked;
            if (RsInstance.IsLinkedHwnd(wnd.hwnd) == newLinked) return;

            if (newLinked)
            {
                RsInstance.AddRsInstance(wnd.hwnd);
            }
            else
            {
                RsInstance.RemoveRsInstance(wnd.hwnd);
            }
        }

        /// <summary>
        /// Click is raised only for the radio the user clicked, and unchecked senders are ignored.
        /// The Tag's method goes to the instance's capturer, then DrawCapture syncs all four
        /// radios from the capturer's actual method.
        /// </summary>
        private void CaptureChanged(object s, EventArgs e)
        {
            var rb = s as RadioButton;

            if (!rb.Checked) return;

            var method = (CaptureMethod)rb.Tag;

            RsInstance instance = null;
            if (!RsInstance.instances.TryGetValue(this.selectedHwnd, out instance)) instance = RsInstance.Default;

            if (instance != null) instance.capturer.SetMethod(method);

            this.DrawCapture();
        }

        /// <summary>
        /// Grid rows are folders first (with the parent at index 0 when not at the root), then the
        /// current folder's bookmarks, so subtracting folders.Count turns a row index into a
        /// bookmark index. Example: a parent plus 2 subfolders gives folders.Count 3, so row 5 is
        /// apps[2]. An app dropped on another app is reordered in Config.current.bookmarks; an app
        /// dropped on a folder row is moved into that folder. Other combinations only redraw.
        /// </summary>
        private void InstalledAppsTable_rowOrderChanged(int draggedRow, int targetRow)
        {
            var folders = this.currentFolder.GetChildren().ToList();
            var parent = this.currentFolder.GetParent();
            if (parent != null) folders.Insert(0, parent);

            var apps = this.currentFolder.GetBookmarks().ToList<AppConfig>();

            if (draggedRow >= folders.Count && targetRow >= folders.Count && draggedRow - folders.Count < apps.Count)
            {
                var a = apps[draggedRow - folders.Count];
                var b = apps[targetRow - folders.Count];
                // The target index is read before Remove. Example: bookmarks [A, B, C], drag A
                // onto C gives i = 2, removal leaves [B, C], insert gives [B, C, A]; drag C onto A
                // gives i = 0 and [C, A, B].
                var i = Config.current.bookmarks.IndexOf(b);

                Config.current.bookmarks.Remove(a);
                Config.current.bookmarks.Insert(i, a);

                // The moved app stays selected, so DrawApplist marks its row again.
                this.selectedApp = a;
            }

            if (targetRow < folders.Count && draggedRow >= folders.Count)
            {
                var app = apps[draggedRow - folders.Count];
                var folder = folders[targetRow];

                // Moving into a folder only changes the app's folder; the app leaves this view on
                // the redraw below.
                app.folder = folder;

            }

            this.DrawApplist();
            this.DrawAppData();
        }

        private void imgChangeFolder_Click(object sender, EventArgs e)
        {
            // Starts the browser at the current save folder; the setting and text box change only
            // when the user confirms with OK.
            FolderBrowserDialog folderbrowser = new FolderBrowserDialog();
            folderbrowser.SelectedPath = Config.current.imgSaveDirectory;
            folderbrowser.Description = "Select the folder to save alt+2 image whenever you make them.";
            if (folderbrowser.ShowDialog() == DialogResult.OK)
            {
                Config.current.imgSaveDirectory = folderbrowser.SelectedPath;
                this.DrawImageSettings();
            }

        }

        /// <summary>
        /// Repaints every section from config and hands each hotkey selector both the stored key
        /// and the live binding from Alt1ApplicationContext.
        /// </summary>
        public void DrawAll()
        {
            DrawNisSettings();
            DrawPresets();
            DrawApplist();
            DrawAppData();
            DrawImageSettings();
            DrawOther();

            LoadExistingLaunchShortcuts();


            this.hotkeySelector1.key = (Keys)Config.current.hotkey1;
            this.hotkeySelector2.key = (Keys)Config.current.hotkey2;
            this.hotkeySelector3.key = (Keys)Config.current.hotkey3;
            this.hotkeySelector4.key = (Keys)Config.current.hotkey4;
            this.hotkeySelector5.key = (Keys)Config.current.hotkey5;

            this.hotkeySelector1.binding = Alt1ApplicationContext.hotkey1;
            this.hotkeySelector2.binding = Alt1ApplicationContext.hotkey2;
            this.hotkeySelector3.binding = Alt1ApplicationContext.hotkey3;
            this.hotkeySelector4.binding = Alt1ApplicationContext.hotkey4;
            this.hotkeySelector5.binding = Alt1ApplicationContext.hotkey5;
        }



        /// <summary>
        /// Update controls are disabled for a standalone copy, and "check on start" shows unchecked
        /// there whatever the config holds.
        /// </summary>
        public void DrawOther()
        {
            runOnStartCheckBox.Checked = Config.current.runOnStartup;
            schemeCheckbox.Checked = Config.current.schemeInstalled;
            shortcutsCheckbox.Checked = Config.current.startmenuAppShortcuts;
            updateonstartCheckBox.Checked = SquirrelUpdateWindow.isInstalled && Config.current.checkUpdatesOnStart;
            updateonstartCheckBox.Enabled = SquirrelUpdateWindow.isInstalled;
            updateButton.Enabled = SquirrelUpdateWindow.isInstalled;
            // FirstOrDefault yields null when the stored track matches no item, which leaves the
            // dropdown with no selection.
            this.updateTrackDropdown.SelectedItem = this.updateTrackDropdown.Items.Cast<DropDownItem>().FirstOrDefault(i => (SquirrelUpdateTrack)i.value == Config.current.updateTrack);
            updateTrackDropdown.Enabled = SquirrelUpdateWindow.isInstalled && Config.current.checkUpdatesOnStart;

            openglCheckbox.Checked = Config.current.experimentalEnableGlApi;


            snapResizeCheckBox.Checked = Config.current.snapResize;
            allowPinCheckbox.Checked = Config.current.allowPinning;
            toolbarCheckbox.Checked = Config.current.showToolbar;
            toolbarStyleCheckbox.Checked = Config.current.toolbarStyle == ToolbarStyle.Transparent;
            fpscounterCheckbox.Checked = Config.current.showFps;
            pingdisplayCheckbox.Checked = Config.current.showPing;
            worldDisplayCheckbox.Checked = Config.current.showWorld;


            // Right-click detection is shown unchecked and disabled under desktop capture,
            // whatever rightclickDetect holds.
            rightclickCheckbox.Checked = Config.current.rightclickDetect && Config.current.captureMethod != CaptureMethod.Desktop;
            rightclickCheckbox.Enabled = Config.current.captureMethod != CaptureMethod.Desktop;

        }

        /// <summary>
        /// The row Tag tells apps from folders; a row removed with the Delete key goes through the
        /// same removal as the Remove button.
        /// </summary>
        private void installedAppsTable_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            var app = e.Row.Tag as AppConfig;
            var folder = e.Row.Tag as BookmarkFolder;
            if (app != null)
            {
                DeleteApp(app);
            }
            if (folder != null)
            {
                Config.current.RemoveFolder(folder);
                this.DrawAppData();
            }
        }


        /// <summary>
        /// Double-clicking a folder row browses into it; header clicks arrive with row index -1 and
        /// are ignored.
        /// </summary>
        private void InstalledAppsTable_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1) return;

            var row = this.installedAppsTable.Rows[e.RowIndex];


            if (row.Tag is BookmarkFolder folder)
            {
                this.BrowseFolder(folder);
            }
        }

        /// <summary>
        /// Button columns are recognised by the tag strings set in the constructor. Folder rows
        /// have empty text in those cells but still react: Remove deletes the folder and redraws,
        /// Open browses into it, and Settings does nothing for folders.
        /// </summary>
        private void installedAppsTable_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1) return;

            var row = this.installedAppsTable.Rows[e.RowIndex];

            var app = row.Tag as AppConfig;
            var folder = row.Tag as BookmarkFolder;




            if ((string)installedAppsTable.Columns[e.ColumnIndex].Tag == "Settings")//setting button
            {
                if (app != null)
                    AppSettingsWindow.ShowSettings(app);
            }

            if ((string)installedAppsTable.Columns[e.ColumnIndex].Tag == "Delete")//delete button
            {
                if (app != null)
                    DeleteApp(app);
                if (folder != null)
                {
                    Config.current.RemoveFolder(folder);
                    this.DrawApplist();
                }
            }

            if ((string)installedAppsTable.Columns[e.ColumnIndex].Tag == "Open")//open button
            {
                if (app != null)
                    OpenApp(app);
                if (folder != null)
                {
                    this.BrowseFolder(folder);
                }
            }
        }

        /// <summary>
        /// Changing the folder rebuilds the grid, which also resets the handler dropdowns and ends
        /// with DrawAppData.
        /// </summary>
        public void BrowseFolder(BookmarkFolder folder)
        {
            this.currentFolder = folder;
            this.DrawApplist();
        }

        /// <summary>
        /// Runs on the UI thread: takes selectedHwnd from the list selection, sets the radios and
        /// capture checkboxes, then starts DrawCaptureTask on a thread pool task for the slow part.
        /// </summary>
        public void DrawCapture()
        {

            if (this.linkedWindowMulti.SelectedIndex >= 0 && this.linkedWindowMulti.SelectedIndex < this.linkedWindowMulti.Items.Count)
            {
                this.selectedHwnd = ((LinkableWindow)this.linkedWindowMulti.Items[this.linkedWindowMulti.SelectedIndex]).hwnd;
            }
            else
            {
                this.selectedHwnd = IntPtr.Zero;
            }

            RsInstance instance = null;
            if (!RsInstance.instances.TryGetValue(this.selectedHwnd, out instance)) instance = RsInstance.Default;

            // The radios follow the capturer's current method rather than the stored config value;
            // the config value is used only when there is no instance at all.
            var method = instance != null ? instance.capturer.GetMethod() : Config.current.captureMethod;

            this.radioDesktop.Checked = method == CaptureMethod.Desktop;
            this.radioDirectX.Checked = method == CaptureMethod.DirectX;
            this.radioOpenGL.Checked = method == CaptureMethod.OpenGL;
            this.radioAlt1Gl.Checked = method == CaptureMethod.Alt1Gl;

            compatAutoCheckbox.Checked = Config.current.compatibleAutoToggle;
            captureScalingCheckbox.Checked = Config.current.overrideScale != -1f;
            // The GPU-integrated option and its help icon appear only while the experimental GL
            // API is enabled.
            radioAlt1Gl.Visible = Config.current.experimentalEnableGlApi;
            alt1glInfo.Visible = Config.current.experimentalEnableGlApi;

         

            // Capture and image search run off the UI thread; a task started while another is
            // still running returns without doing anything.
            new Task(() =>
            {
                // Checked and set in one step, so two tasks started together cannot both run.
                if (Interlocked.Exchange(ref currentlyDrawingCapture, 1) == 1)
                    return;
                try
                {
                    DrawCaptureTask();
                }
                finally
                {
                    currentlyDrawingCapture = 0;
                }
            }).Start();
        }

        /// <summary>
        /// Builds the diagnostic bullet list: one full capture, monitor counts, and the RS DPI
        /// setting read with SetDPIEnum.None. The mode flags come from
        /// Config.current.captureMethod, not from the selected instance. A null instance yields
        /// only the "window could not be found" message.
        /// </summary>
        public void DrawCaptureTask()
        {
            if (!RsInstance.instances.TryGetValue(selectedHwnd, out RsInstance i)) i = RsInstance.Default;

            var prevbuf = i != null ? i.capturer.CaptureFull() : null;

            var scaledmons = DpiStuff.CountScaledMonitors();
            var monitors = Screen.AllScreens.Count();
            var rscompat = DpiStuff.GetRsDpiSetting(DpiStuff.SetDPIEnum.None);
            
            var desktopmode = Config.current.captureMethod == CaptureMethod.Desktop;
            var directxmode = Config.current.captureMethod == CaptureMethod.DirectX;
            var openglMode = Config.current.captureMethod == CaptureMethod.OpenGL;
            var alt1GlMode = Config.current.captureMethod == CaptureMethod.Alt1Gl;

            var glsession = i != null ? i.hooks.GetGlSessionInfo(): Alt1Native.GlSessionInfo.Empty();

            List<string> text = new List<string>();
            if (i == null)
            {
                text.Add("• The RS window could not be found. Please open the game.\r\nYou can also manually select a window to target in the window list.");
            }
            else
            {
                // Hook-type messages point out a client that must be restarted because the
                // attached hook does not fit the selected mode.
                if (i.hooks != null)
                {
                    if (i.hooks.hooktype == Alt1Native.HookType.IncompatibleGlHook)
                    {
                        text.Add("• Another version of Alt1Gl is still attached to your client. Please restart your client to fix capture.");
                    }
                    if (i.hooks.hooktype == Alt1Native.HookType.OldGlHook && alt1GlMode)
                    {
                        text.Add("• Your RS client is already running old style OpenGl capture. Please restart your client enable GPU integration.");
                    }
                    if (i.hooks.hooktype == Alt1Native.HookType.Alt1GlHook && openglMode)
                    {
                        text.Add("• Your RS client is still running with GPU integration. Please restart your client to use old style OpenGL capture.");
                    }
                }

                // Two client sizes are compared below: the OS client rectangle of the window and
                // the size the capturer reports.
                var hwmeasure = WinApiPlug.GetClientRect(i.hwnd);
                var measures = i.capturer.GetClientSize();
                var scaled = !Lib.IsUnitScale(i.windowScale);


                // Image detection counts as working when either reference image appears anywhere
                // in the capture; with no capture it counts as failed.
                bool hasToolbar = prevbuf != null && (ScreenReader.FindSubImg(prevbuf, homeporticon1).Any() || ScreenReader.FindSubImg(prevbuf, homeporticon2).Any());

                if (desktopmode)
                {
                    if (scaled)
                    {
                        text.Add("• You seem to be using high DPI display scaling in Windows. This feature is not compatible with desktop capture. Please use OpenGL or DirectX capture.");
                    }
                    else
                    {
                        text.Add("• Desktop capture seems to be working correctly.");
                    }
                }
                else if (directxmode || openglMode)
                {
                    // A capture whose border luminance is under 10 counts as bad contents; no
                    // capture at all is treated as luminance 0 and so is bad too.
                    bool badcontents = (prevbuf != null ? ScreenReader.BufferBorderLuminance(prevbuf) : 0) < 10;
                    // Reads "Your screen" when there is one monitor or every monitor is scaled;
                    // two monitors with one scaled give "One of your screens".
                    string scaledScreenText = "• " + (monitors == 1 || monitors == scaledmons ? "Your screen" : "One of your screens") + " is using high DPI scaling. This is only compatible with Alt1 when \"Disable RS DPI scaling\" is toggled on.";

                    if (measures.isExact)
                    {
                        // A gap of more than 5 pixels, summed over width and height, counts as a
                        // size change. Example: 1920x1080 against 1280x720 gives 640 + 360 = 1000,
                        // while 1920x1080 against 1918x1078 gives 4.
                        bool sizechange = measures.isExact && (Math.Abs(measures.size.Width - hwmeasure.Width) + Math.Abs(measures.size.Height - hwmeasure.Height) > 5);

                        // Scaling is reported only when the window is scaled and the two sizes
                        // agree; the message then depends on whether RS DPI compatibility is
                        // already on.
                        if (scaled && !sizechange)
                        {
                            if (!rscompat)
                            {
                                text.Add(scaledScreenText);
                            }
                            else
                            {
                                text.Add("• RS DPI scaling has been turned off, but your current RuneScape client is still scaled. Please restart your client and try again.");
                            }
                        }
                    }
                    else if (scaledmons != 0)
                    {
                        if (!rscompat) text.Add(scaledScreenText);
                    }

                    if (directxmode)
                    {
                        if (badcontents)
                        {
                            text.Add("• Your current settings might not be compatible with DirectX capture, DirectX capture only works with some hardware and/or driver combinations. Try using OpenGL capture.");
                        }
                        else
                        {
                            text.Add("• DirectX capture seems to be working correctly.");
                        }
                    }
                    else if (openglMode)
                    {
                        if (badcontents)
                        {
                            text.Add("• Your current settings might not be compatible with OpenGL capture, try using DirectX capture instead.");
                        }
                        else
                        {
                            text.Add("• OpenGL capture seems to be working correctly.");
                        }
                    }

                }


                // The detection result is appended for every capture mode once a window was found.
                if (hasToolbar)
                {
                    text.Add("• Alt1 successfully found the home teleport button in-game. Image detection should be working correctly!");
                }
                else
                {
                    text.Add("• Alt1 failed to find the home teleport button in-game. Image detection might not be working correctly.");
                }
            }

            // _DrawHookWindowSelect is queued on the UI thread with the collected results; nothing
            // is queued before the handle exists, and ObjectDisposedException from a form closed
            // meanwhile is swallowed.
            if (this.IsHandleCreated)
            {
                try
                {
                    this.BeginInvoke(new Action<List<string>, ImageBuffer, bool, Alt1Native.GlSessionInfo>(_DrawHookWindowSelect), text, prevbuf, rscompat, glsession);
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        /// <summary>
        /// UI-thread half of the capture refresh: shows the messages, the DPI state, the preview,
        /// GL heap usage, and merges the current OS window list into the linked-window list.
        /// </summary>
        private void _DrawHookWindowSelect(List<string> text, ImageBuffer prevbuf, bool rshasDPICompat, Alt1Native.GlSessionInfo glsession)
        {

            this.detectionMessage.Text = string.Join("\r\n", text);
            this.overrideRsDPICheckbox.Checked = rshasDPICompat;

            // The old preview bitmap is disposed only after the panel holds the new one, so the
            // panel never keeps a disposed image.
            var prevImg = this.CaptureTestPanel.BackgroundImage;
            this.CaptureTestPanel.BackgroundImage = prevbuf == null ? null : ScreenReader.ByteArrayToBitmap(prevbuf);
            if (prevImg != null) prevImg.Dispose();

            // Heap controls show only when the session reports a heap. Values are divided down to
            // whole megabytes with integer division: heapsize 268435456 and heapfree 67108864 give
            // "GL Heap: 192/256mb".
            glMemoryUsage.Visible = glsession.heapsize > 0;
            glResetButton.Visible = glsession.heapsize > 0;
            var heapusage = glsession.heapsize - glsession.heapfree;
            glMemoryUsage.Text = $"GL Heap: {heapusage / 1024 / 1024}/{glsession.heapsize / 1024 / 1024}mb";

            this.linkedWindowMulti.SuspendLayout();
            // Items are matched to OS windows by hwnd, so check states and the selection survive
            // refreshes; known windows get their name and flags updated in place.
            var windows = WinApiPlug.ListWindows();
            foreach (var window in windows)
            {
                var match = RsInstance.IsRsHwnd(window.hwnd);
                var linked = RsInstance.IsLinkedHwnd(window.hwnd);

                LinkableWindow lw = null;
                foreach (LinkableWindow linkablewindow in this.linkedWindowMulti.Items)
                {
                    if (linkablewindow.hwnd == window.hwnd)
                    {
                        lw = linkablewindow;
                        break;
                    }
                }

                var newwindow = lw == null;
                if (newwindow)
                {
                    lw = new LinkableWindow
                    {
                        hwnd = window.hwnd,
                    };
                }

                lw.linked = linked;
                lw.order = (match ? 1 : 0) + (linked ? 1 : 0);
                // A matched window reads "[match][imagename] title"; other windows drop the
                // "[match]" prefix.
                lw.name = (match ? "[match]" : "") + "[" + window.imagename + "] " + window.title;

                // Only new items get SetItemChecked; existing items keep whatever check state the
                // list already shows.
                if (newwindow)
                {
                    var index = this.linkedWindowMulti.Items.Add(lw);
                    this.linkedWindowMulti.SetItemChecked(index, lw.linked);
                }
            }

            // Walks backwards so each removal does not shift the indexes still to be visited.
            for (int i = this.linkedWindowMulti.Items.Count - 1; i >= 0; i--)
            {
                var wnd = (LinkableWindow)this.linkedWindowMulti.Items[i];
                if (!windows.Any(w => w.hwnd == wnd.hwnd))
                {
                    this.linkedWindowMulti.Items.Remove(wnd);
                }
            }
            this.linkedWindowMulti.ResumeLayout();

        }

        /// <summary>
        /// Rebuilds the skin dropdown from SkinManager.allSkins and selects the item equal to
        /// Config.current.skinId; with no match nothing is selected.
        /// </summary>
        public void DrawNisSettings()
        {
            this.titlebarCheckbox.Checked = Config.current.defaultLayout == NisWindowLayout.WithTitle;

            skinDropDown.Items.Clear();
            foreach (var skin in SkinManager.allSkins)
            {
                var item = new DropDownItem(skin, skin);
                skinDropDown.Items.Add(item);
                if (skin == Config.current.skinId) skinDropDown.SelectedItem = item;
            }
        }

        /// <summary>
        /// All preset buttons are disabled when there are no presets. Example: presets "A" and "B"
        /// with selectedPreset "C" gives a selection of "A", the first key in dictionary order. The
        /// list shows presetName values while the selection is a dictionary key, so the two must
        /// stay equal for SelectedItem to highlight the row.
        /// </summary>
        public void DrawPresets()
        {
            Config c = Config.current;

            var hasPresets = c.presets.Count != 0;
            ChangePresetNameButton.Enabled = hasPresets;
            loadPresetButton.Enabled = hasPresets;
            savePresetButton.Enabled = hasPresets;
            deletePresetButton.Enabled = hasPresets;
            presetLinkDropdown.Enabled = hasPresets;
            presetNameTextBox.Enabled = hasPresets;

            if (selectedPreset == null || !c.presets.ContainsKey(selectedPreset))
            {
                selectedPreset = "";
                foreach (var kvp in c.presets)
                {
                    selectedPreset = kvp.Key;
                    break;
                }
            }

            if (c.presets.ContainsKey(selectedPreset))
            {
                presetLinkDropdown.Text = c.presets[selectedPreset].activator;
            }
            else
            {
                // "None" is also the first entry of the activator dropdown, shown when no preset
                // is selected.
                presetLinkDropdown.Text = "None";
            }

            presetNameTextBox.Text = selectedPreset;

            presetList.Items.Clear();
            foreach (var pr in c.presets.Values)
            {
                presetList.Items.Add(pr.presetName);
            }
            presetList.SelectedItem = selectedPreset;
        }

        /// <summary>
        /// Builds folder rows first, with the parent labelled ".." at index 0 when not at the root,
        /// then the current folder's bookmarks; InstalledAppsTable_rowOrderChanged depends on this
        /// order. Then rebuilds the player and object handler dropdowns from web handlers in
        /// velrorelConfig and from the request handlers of every bookmark in all folders.
        /// </summary>
        public void DrawApplist()
        {
            Config c = Config.current;
            var items = this.currentFolder.GetBookmarks();
            var subfolders = this.currentFolder.GetChildren().ToList();
            var parent = this.currentFolder.GetParent();
            if (parent != null) subfolders.Insert(0, parent);

            this.drawing = true;
            this.installedAppsTable.SuspendLayout();
            this.installedAppsTable.Rows.Clear();

            foreach (var folder in subfolders)
            {
                var row = new DataGridViewRow();
                var name = folder == parent ? ".." : folder.name;
                // Folder rows get empty strings in the three button columns and a resized copy of
                // the folder icon.
                row.CreateCells(this.installedAppsTable, new object[] { new Bitmap(Resources.foldericon, 20, 20), name, "", "", "", "" });
                row.Tag = folder;

                this.installedAppsTable.Rows.Add(row);
            }

            foreach (var bookmark in items)
            {
                var row = new DataGridViewRow();
                row.CreateCells(this.installedAppsTable, new object[] { ImageCache.Base64ToImage(bookmark.icon, 20, 20), bookmark.appName, bookmark.getHost, "Open", "Settings", "Remove" });
                row.Tag = bookmark;

                this.installedAppsTable.Rows.Add(row);

                // Reselects the row of the current app so the selection survives the rebuild.
                if (selectedApp == bookmark)
                {
                    row.Selected = true;
                }
            }


            // Each handler dropdown starts with a "None" entry whose value is null; it stays
            // selected unless a later entry matches the active handler.
            playerComboBox.Items.Clear();
            playerComboBox.Items.Add(new DropDownItem("None", null));
            playerComboBox.SelectedIndex = 0;

            objectComboBox.Items.Clear();
            objectComboBox.Items.Add(new DropDownItem("None", null));
            objectComboBox.SelectedIndex = 0;


            if (c.velrorelConfig != null)
                foreach (var rqh in c.velrorelConfig.rightclickHandlers)
                {
                    ComboBox target = null;
                    if (rqh.handlerName == "player") target = this.playerComboBox;
                    if (rqh.handlerName == "object") target = this.objectComboBox;

                    if (target != null)
                    {
                        var item = new DropDownItem("[web] " + rqh.displayName, rqh);
                        target.Items.Add(item);

                        var handler = c.GetHandler(rqh.handlerName);
                        // A web entry is selected when the active handler is not an app and has
                        // the same url; an app entry needs isapp and the app's bookmarkUrl.
                        if (handler != null && !handler.isapp && handler.url == rqh.handlerUrl)
                        {
                            target.SelectedItem = item;
                        }

                    }

                }

            foreach (var app in c.bookmarks)
            {
                foreach (var rqh in app.requestHandlers)
                {
                    ComboBox target = null;
                    if (rqh.handlerName == "player") target = this.playerComboBox;
                    if (rqh.handlerName == "object") target = this.objectComboBox;

                    if (target != null)
                    {
                        // An app gets one entry per request handler with a matching name, labelled
                        // with its name and host.
                        var item = new DropDownItem("[app] " + app.appName + " (" + app.getHost + ")", app);
                        target.Items.Add(item);

                        var handler = c.GetHandler(rqh.handlerName);
                        if (handler != null && handler.isapp && handler.url == app.bookmarkUrl)
                        {
                            target.SelectedItem = item;
                        }
                    }
                }
            }

            // Cleared before the final DrawAppData so that call runs and picks up the rebuilt
            // selection.
            this.drawing = false;

            this.installedAppsTable.ResumeLayout();

            DrawAppData();
        }

        /// <summary>
        /// ComboBox item: key is the shown text through ToString, and value is the payload the
        /// selection handlers read.
        /// </summary>
        public class DropDownItem
        {
            public string key;
            public object value;

            public DropDownItem(string ikey, object ivalue)
            {
                key = ikey; value = ivalue;
            }
            public override string ToString()
            {
                return key;
            }
        }

        /// <summary>
        /// selectedApp becomes the first selected row's Tag as an AppConfig, so a folder row or no
        /// selection gives null and disables both boxes.
        /// </summary>
        public void DrawAppData()
        {
            if (drawing)
                return;
            Config c = Config.current;


            DataGridViewSelectedRowCollection selrow = this.installedAppsTable.SelectedRows;
            if (selrow.Count == 0)
            {
                this.selectedApp = null;
            }
            else
            {
                this.selectedApp = selrow[0].Tag as AppConfig;
            }

            // The GPU API box and its help icon are shown only when the selected bookmark is an
            // app and its host is whitelisted for the GL API.
            var trusted = selectedApp != null ? selectedApp.isApp && selectedApp.GetHostConfig().IsGlApiWhitelisted() : false;
            this.gpuApiCheckBox.Visible = trusted;
            this.helpGpuPermission.Visible = trusted;

            if (this.selectedApp == null)
            {
                this.domainBox.Text = "Permissions";
                this.domainBox.Enabled = false;
                appBox.Enabled = false;
            }
            else
            {
                this.domainBox.Enabled = true;
                this.appBox.Enabled = true;

                AppHost ah = this.selectedApp.GetHostConfig();

                this.domainBox.Text = "Permissions for " + this.selectedApp.getHost;
                this.pixelAccessCheckBox.Checked = ah.permissions.HasFlag(Permission.Pixel);
                this.pixelEventsCheckBox.Checked = ah.permissions.HasFlag(Permission.Gamestate);
                this.tooltipCheckBox.Checked = ah.permissions.HasFlag(Permission.Overlay);
                this.gpuApiCheckBox.Checked = ah.permissions.HasFlag(Permission.GLApi);
                this.pinnedCheckbox.Checked = this.selectedApp.pinned;
                this.addressbarCheckBox.Checked = this.selectedApp.showAddress;
            }

            // The button is hidden when nothing is missing; one missing app gets the singular
            // text, and 3 give "3 default apps missing, click to add them."
            int missingApps = c.CountMissingDefaultApps();
            this.addMissingAppsButton.Visible = missingApps != 0;
            if (missingApps == 1) this.addMissingAppsButton.Text = "A default app is missing, click to add it back.";
            if (missingApps > 1) this.addMissingAppsButton.Text = missingApps.ToString() + " default apps missing, click to add them.";
        }







        public static void ShowSettings()
        {
            ShowSettings(null);
        }
        /// <summary>
        /// Form work has to happen on the main thread; from another thread the request is queued on
        /// Program.dispatcher and this call returns before the window appears.
        /// </summary>
        public static void ShowSettings(string tab)
        {
            if (Program.mainThread.ManagedThreadId != Thread.CurrentThread.ManagedThreadId)
            {
                Program.dispatcher.BeginInvoke(new Action<string>(_ShowSettings), tab);
            }
            else
            {
                _ShowSettings(tab);
            }
        }
        /// <summary>
        /// "advanced" opens the separate advanced window and returns without creating this form.
        /// Otherwise the single form is created or focused and the tab is chosen by name; null or
        /// unknown names select the apps tab.
        /// </summary>
        private static void _ShowSettings(string tab)
        {
            if (tab == "advanced")
            {
                SettingsAdvanced.ShowWindow();
                return;
            }
            
            if (currentWindow == null)
            {
                (currentWindow = new SettingsWindow()).Show();
            }
            else
            {
                currentWindow.Focus();
            }

            var t = currentWindow.appTab;
            if (tab == "apps") t = currentWindow.appTab;
            if (tab == "capture") t = currentWindow.tabCapture;
            if (tab == "window") t = currentWindow.presetTab;
            if (tab == "hotkeys") t = currentWindow.hotkeysTab;
            if (tab == "images") t = currentWindow.hotkeysTab;
            if (tab == "other") t = currentWindow.otherTab;

            currentWindow.settingsTabs.SelectedTab = t;
        }
        /// <summary>
        /// Closes the form, clears the instance and saves the config.
        /// </summary>
        public static void CloseSettings()
        {
            currentWindow.Close();
            currentWindow = null;
            Config.Save();
        }

        /// <summary>
        /// Removes the app from config and drops the selection when it was this app; the grid rows
        /// are not rebuilt here.
        /// </summary>
        private void DeleteApp(AppConfig app)
        {
            Config.current.RemoveApp(app);
            if (app == selectedApp) selectedApp = null;

            DrawAppData();
        }

        private void OpenApp(AppConfig app)
        {
            // Opens the app against the default game instance, without awaiting the result.
            Lib.Forget(NisBrowser.OpenApp(app, new AppOpeningInfo(AppOpenMethod.other), RsInstance.Default));
        }

        public void DrawImageSettings()
        {
            imgSaveLocalCheckbox.Checked = Config.current.imgSaveLocal;
            imgFolderOutput.Text = Config.current.imgSaveDirectory;
            imgClipboardCheckbox.Checked = Config.current.imgPasteClipboard;
            imgJpgCheckbox.Checked = Config.current.imgSaveJpg;
        }

        private void overrideRsDPICheckbox_CheckedChanged(object sender, EventArgs e)
        {
            // Applies the checkbox value to the RS DPI setting, On when checked and Off when not;
            // the returned value is discarded.
            _ = DpiStuff.GetRsDpiSetting(this.overrideRsDPICheckbox.Checked ? DpiStuff.SetDPIEnum.On : DpiStuff.SetDPIEnum.Off);
        }

        /// <summary>
        /// Reads the stored launcher credentials, fetches the account list for their game session,
        /// and replaces launcherRows with rows that keep both credentials and account, so Launch
        /// can start a client directly. Started from the button click, the await resumes on the UI
        /// thread, so the grid can be redrawn afterwards.
        /// </summary>
        async Task LoadLauncherAccounts()
        {
            
            var creds = GameLauncher.LoadLoginCredentials();

            var accountData = await GameLauncher.LoadAccountData(creds.GameSessionId);
            

            this.launcherRows = accountData.accounts.Select(q => new LauncherAccountRowData { username = q.DisplayName, accountid = q.AccountId, jacc = creds, rsacc = q }).ToList();
            this.DrawLauncherStatus();
        }


        /// <summary>
        /// Rows built from saved shortcuts carry only name and account id, so Launch on them falls
        /// back to LaunchGame by id.
        /// </summary>
        void LoadExistingLaunchShortcuts()
        {
            this.launcherRows = Config.current.launcherAccounts.Select(q => new LauncherAccountRowData { username = q.username, accountid = q.accountId }).ToList();
            this.DrawLauncherStatus();
        }

        /// <summary>
        /// The second cell shows whether a saved launcher entry with this account id exists;
        /// LauncherAccounts_CellClick reads it back as a bool.
        /// </summary>
        void DrawLauncherStatus()
        {
            this.launcherAccounts.SuspendLayout();
            this.launcherAccounts.Rows.Clear();
            foreach (var acc in this.launcherRows)
            {
                var row = new DataGridViewRow();
                row.CreateCells(this.launcherAccounts, new object[] { acc.username, acc.FindStartEntry() != null, "Add to start menu", "Launch" });
                row.Tag = acc;

                this.launcherAccounts.Rows.Add(row);
            }
            this.launcherAccounts.ResumeLayout();
        }

        /// <summary>
        /// Rows currently shown in the launcher grid; replaced whole by LoadLauncherAccounts or
        /// LoadExistingLaunchShortcuts.
        /// </summary>
        List<LauncherAccountRowData> launcherRows = new List<LauncherAccountRowData>();


        /// <summary>
        /// One launcher grid row; rsacc and jacc are set only for accounts loaded from the launcher
        /// credentials.
        /// </summary>
        class LauncherAccountRowData
        {
            public string username;
            public string accountid;
            public RSAccount rsacc;
            public JagexCredfile jacc;

            /// <summary>
            /// Looks up the saved launcher entry with the same account id, or null when there is
            /// none.
            /// </summary>
            public LauncherAccount FindStartEntry() => Config.current.launcherAccounts.Find(q => q.accountId == accountid);
        }

        /// <summary>
        /// Launch starts a client from the session credentials when the row has them, otherwise by
        /// account id. The start-menu cell toggles a saved LauncherAccount: unchecked adds one with
        /// an empty icon, checked removes every entry with this id; then config is invalidated, the
        /// grid redrawn and account icons updated without awaiting.
        /// </summary>
        private void LauncherAccounts_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1) return;
            var row = this.launcherAccounts.Rows[e.RowIndex];
            var accdata = row.Tag as LauncherAccountRowData;

            var column = this.launcherAccounts.Columns[e.ColumnIndex];
            var cell = row.Cells[e.ColumnIndex];

            if (column == this.launcherLoginButtonColumn && accdata != null)
            {
                if (accdata.jacc != null && accdata.rsacc != null)
                {
                    GameLauncher.CreateClient(accdata.jacc.GameSessionId, accdata.rsacc.AccountId, accdata.rsacc.DisplayName);
                }
                else if (accdata.accountid != null)
                {
                    Lib.Forget(GameLauncher.LaunchGame(accdata.accountid));
                }
            }

            if (column == this.launcherStartmenuColumn)
            {
                // The cell value is the bool written by DrawLauncherStatus, so it reflects the
                // saved entries rather than a user edit in the read-only grid.
                if (!(bool)cell.Value)
                {
                    Config.current.launcherAccounts.Add(new LauncherAccount
                    {
                        accountId = accdata.accountid,
                        username = accdata.username,
                        accountIcon = ""
                    });
                }
                else
                {
                    Config.current.launcherAccounts.RemoveAll(q => q.accountId == accdata.accountid);
                }
                Config.current.Invalidate();
                this.DrawLauncherStatus();
                Lib.Forget(GameLauncher.UpdateAccountIcons());
            }
        }




        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the ToolTip created with it, so disposing the container also
            // releases the tooltip.
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsWindow));
            this.settingsTabs = new System.Windows.Forms.TabControl();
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
            this.helpGpuPermission = new Velrorel.Alt1.HelpIcon();
            this.helpIcon14 = new Velrorel.Alt1.HelpIcon();
            this.helpIcon13 = new Velrorel.Alt1.HelpIcon();
            this.helpIcon12 = new Velrorel.Alt1.HelpIcon();
            this.tooltipCheckBox = new System.Windows.Forms.CheckBox();
            this.pixelEventsCheckBox = new System.Windows.Forms.CheckBox();
            this.pixelAccessCheckBox = new System.Windows.Forms.CheckBox();
            this.gpuApiCheckBox = new System.Windows.Forms.CheckBox();
            this.tabCapture = new System.Windows.Forms.TabPage();
            this.glResetButton = new System.Windows.Forms.Button();
            this.glMemoryUsage = new System.Windows.Forms.Label();
            this.alt1glInfo = new Velrorel.Alt1.HelpIcon();
            this.radioAlt1Gl = new System.Windows.Forms.RadioButton();
            this.overrideRsDPICheckbox = new System.Windows.Forms.CheckBox();
            this.helpIcon20 = new Velrorel.Alt1.HelpIcon();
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
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.imgOpenFolder = new System.Windows.Forms.Button();
            this.imgChangeFolder = new System.Windows.Forms.Button();
            this.helpIcon2 = new Velrorel.Alt1.HelpIcon();
            this.imgFolderOutput = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.imgJpgCheckbox = new System.Windows.Forms.CheckBox();
            this.imgClipboardCheckbox = new System.Windows.Forms.CheckBox();
            this.imgSaveLocalCheckbox = new System.Windows.Forms.CheckBox();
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
            this.helpIcon17 = new Velrorel.Alt1.HelpIcon();
            this.helpIcon16 = new Velrorel.Alt1.HelpIcon();
            this.helpIcon15 = new Velrorel.Alt1.HelpIcon();
            this.helpIcon5 = new Velrorel.Alt1.HelpIcon();
            this.hotkeySelector5 = new Velrorel.Alt1.customControls.HotkeySelector();
            this.hotkeySelector4 = new Velrorel.Alt1.customControls.HotkeySelector();
            this.hotkeySelector3 = new Velrorel.Alt1.customControls.HotkeySelector();
            this.hotkeySelector2 = new Velrorel.Alt1.customControls.HotkeySelector();
            this.hotkeySelector1 = new Velrorel.Alt1.customControls.HotkeySelector();
            this.launcherTab = new System.Windows.Forms.TabPage();
            this.label20 = new System.Windows.Forms.Label();
            this.launcherAccounts = new System.Windows.Forms.DataGridView();
            this.launcherDisplayNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.launcherStartmenuColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.launcherCheckboxlabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.launcherLoginButtonColumn = new System.Windows.Forms.DataGridViewButtonColumn();
            this.launcherRefreshButton = new System.Windows.Forms.Button();
            this.otherTab = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.glMoreInfoLink = new System.Windows.Forms.LinkLabel();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.openglCheckbox = new System.Windows.Forms.CheckBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.viewLogButton = new System.Windows.Forms.Button();
            this.advancedSettingsButton = new System.Windows.Forms.Button();
            this.label18 = new System.Windows.Forms.Label();
            this.openMessagesButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.updateTrackDropdown = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.helpIcon19 = new Velrorel.Alt1.HelpIcon();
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
            this.helpIcon1 = new Velrorel.Alt1.HelpIcon();
            this.worldDisplayCheckbox = new System.Windows.Forms.CheckBox();
            this.helpIcon21 = new Velrorel.Alt1.HelpIcon();
            this.pingdisplayCheckbox = new System.Windows.Forms.CheckBox();
            this.helpIcon22 = new Velrorel.Alt1.HelpIcon();
            this.fpscounterCheckbox = new System.Windows.Forms.CheckBox();
            this.settingsTabs.SuspendLayout();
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
            this.groupBox7.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.launcherTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.launcherAccounts)).BeginInit();
            this.otherTab.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // settingsTabs
            // 
            this.settingsTabs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.settingsTabs.Controls.Add(this.appTab);
            this.settingsTabs.Controls.Add(this.tabCapture);
            this.settingsTabs.Controls.Add(this.presetTab);
            this.settingsTabs.Controls.Add(this.hotkeysTab);
            this.settingsTabs.Controls.Add(this.launcherTab);
            this.settingsTabs.Controls.Add(this.otherTab);
            this.settingsTabs.Location = new System.Drawing.Point(12, 12);
            this.settingsTabs.Name = "settingsTabs";
            this.settingsTabs.SelectedIndex = 0;
            this.settingsTabs.Size = new System.Drawing.Size(438, 518);
            this.settingsTabs.TabIndex = 0;
            // 
            // appTab
            // 
            this.appTab.Controls.Add(this.panel1);
            this.appTab.Controls.Add(this.appBox);
            this.appTab.Controls.Add(this.domainBox);
            this.appTab.Location = new System.Drawing.Point(4, 22);
            this.appTab.Name = "appTab";
            this.appTab.Padding = new System.Windows.Forms.Padding(3);
            this.appTab.Size = new System.Drawing.Size(430, 492);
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
            this.panel1.Size = new System.Drawing.Size(418, 362);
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
            this.installedAppsTable.Size = new System.Drawing.Size(418, 339);
            this.installedAppsTable.TabIndex = 2;

            // 
            // appIconColumn
            // 
            this.appIconColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.NullValue = null;
            this.appIconColumn.DefaultCellStyle = dataGridViewCellStyle5;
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
            // Not true: under Mono row.CreateCells in DrawApplist then throws (the button cell reads
            // its column's Text before the row is in the grid) and the settings window does not
            // open. The rows hold the button texts.
            this.openAppColumn.UseColumnTextForButtonValue = false;
            this.openAppColumn.Width = 5;
            // 
            // settingsColumn
            // 
            this.settingsColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.settingsColumn.HeaderText = "";
            this.settingsColumn.Name = "settingsColumn";
            this.settingsColumn.ReadOnly = true;
            this.settingsColumn.Text = "Settings";
            this.settingsColumn.UseColumnTextForButtonValue = false; // not true, as openAppColumn
            this.settingsColumn.Width = 5;
            // 
            // deleteColumn
            // 
            this.deleteColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.deleteColumn.HeaderText = "";
            this.deleteColumn.Name = "deleteColumn";
            this.deleteColumn.ReadOnly = true;
            this.deleteColumn.Text = "Remove";
            this.deleteColumn.UseColumnTextForButtonValue = false; // not true, as openAppColumn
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
            this.appBox.Location = new System.Drawing.Point(6, 374);
            this.appBox.Name = "appBox";
            this.appBox.Size = new System.Drawing.Size(204, 112);
            this.appBox.TabIndex = 3;
            this.appBox.TabStop = false;
            this.appBox.Text = "Bookmark settings";
            // 
            // helpIcon11
            // 
            this.helpIcon11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpIcon11.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon11.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon11.BackgroundImage")));
            this.helpIcon11.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon11.hoverText = null;
            this.helpIcon11.hoverTitle = null;
            this.helpIcon11.hoverWidth = 200;
            this.helpIcon11.Location = new System.Drawing.Point(179, 42);
            this.helpIcon11.Name = "helpIcon11";
            this.helpIcon11.Size = new System.Drawing.Size(16, 16);
            this.helpIcon11.TabIndex = 17;
            this.toolTip1.SetToolTip(this.helpIcon11, "Pins the app to the Runescape window whenever availible. This will\r\nmake the app a" +
        "lways stay on top of RS, but not above other windows.\r\nThe app will also follow" +
        " the RS window when you move it.");
            // 
            // helpIcon10
            // 
            this.helpIcon10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpIcon10.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon10.BackgroundImage")));
            this.helpIcon10.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon10.hoverText = null;
            this.helpIcon10.hoverTitle = null;
            this.helpIcon10.hoverWidth = 200;
            this.helpIcon10.Location = new System.Drawing.Point(179, 19);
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
            this.domainBox.Controls.Add(this.helpGpuPermission);
            this.domainBox.Controls.Add(this.helpIcon14);
            this.domainBox.Controls.Add(this.helpIcon13);
            this.domainBox.Controls.Add(this.helpIcon12);
            this.domainBox.Controls.Add(this.tooltipCheckBox);
            this.domainBox.Controls.Add(this.pixelEventsCheckBox);
            this.domainBox.Controls.Add(this.pixelAccessCheckBox);
            this.domainBox.Controls.Add(this.gpuApiCheckBox);
            this.domainBox.Location = new System.Drawing.Point(216, 374);
            this.domainBox.Name = "domainBox";
            this.domainBox.Size = new System.Drawing.Size(208, 112);
            this.domainBox.TabIndex = 4;
            this.domainBox.TabStop = false;
            this.domainBox.Text = "Domain permissions";
            // 
            // helpGpuPermission
            // 
            this.helpGpuPermission.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpGpuPermission.BackColor = System.Drawing.Color.Transparent;
            this.helpGpuPermission.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpGpuPermission.BackgroundImage")));
            this.helpGpuPermission.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpGpuPermission.hoverText = null;
            this.helpGpuPermission.hoverTitle = null;
            this.helpGpuPermission.hoverWidth = 200;
            this.helpGpuPermission.Location = new System.Drawing.Point(186, 89);
            this.helpGpuPermission.Name = "helpGpuPermission";
            this.helpGpuPermission.Size = new System.Drawing.Size(16, 16);
            this.helpGpuPermission.TabIndex = 7;
            this.toolTip1.SetToolTip(this.helpGpuPermission, "Give the app access to the experimental OpenGL hooks API. This lets the app read " +
        "the\r\nstate of the 3d game world directly and also lets it draw 3d overlays.");
            // 
            // helpIcon14
            // 
            this.helpIcon14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpIcon14.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon14.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon14.BackgroundImage")));
            this.helpIcon14.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon14.hoverText = null;
            this.helpIcon14.hoverTitle = null;
            this.helpIcon14.hoverWidth = 200;
            this.helpIcon14.Location = new System.Drawing.Point(186, 66);
            this.helpIcon14.Name = "helpIcon14";
            this.helpIcon14.Size = new System.Drawing.Size(16, 16);
            this.helpIcon14.TabIndex = 6;
            this.toolTip1.SetToolTip(this.helpIcon14, "Allows the app to show unclickable overlays on your\r\nscreen, outside of the app w" +
        "indow.");
            // 
            // helpIcon13
            // 
            this.helpIcon13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpIcon13.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon13.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon13.BackgroundImage")));
            this.helpIcon13.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon13.hoverText = null;
            this.helpIcon13.hoverTitle = null;
            this.helpIcon13.hoverWidth = 200;
            this.helpIcon13.Location = new System.Drawing.Point(186, 42);
            this.helpIcon13.Name = "helpIcon13";
            this.helpIcon13.Size = new System.Drawing.Size(16, 16);
            this.helpIcon13.TabIndex = 5;
            this.toolTip1.SetToolTip(this.helpIcon13, "Allow the app to ask Alt1 for the current game state. This includes\r\nthings such " +
        "as your xp counters, current hp etc.\r\n(Limited support currently)");
            // 
            // helpIcon12
            // 
            this.helpIcon12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpIcon12.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon12.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon12.BackgroundImage")));
            this.helpIcon12.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon12.hoverText = null;
            this.helpIcon12.hoverTitle = null;
            this.helpIcon12.hoverWidth = 200;
            this.helpIcon12.Location = new System.Drawing.Point(186, 19);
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
            // gpuApiCheckBox
            // 
            this.gpuApiCheckBox.AutoSize = true;
            this.gpuApiCheckBox.Location = new System.Drawing.Point(9, 89);
            this.gpuApiCheckBox.Name = "gpuApiCheckBox";
            this.gpuApiCheckBox.Size = new System.Drawing.Size(67, 17);
            this.gpuApiCheckBox.TabIndex = 8;
            this.gpuApiCheckBox.Text = "GPU Api";
            this.gpuApiCheckBox.UseVisualStyleBackColor = true;
            // 
            // tabCapture
            // 
            this.tabCapture.Controls.Add(this.glResetButton);
            this.tabCapture.Controls.Add(this.glMemoryUsage);
            this.tabCapture.Controls.Add(this.alt1glInfo);
            this.tabCapture.Controls.Add(this.radioAlt1Gl);
            this.tabCapture.Controls.Add(this.overrideRsDPICheckbox);
            this.tabCapture.Controls.Add(this.helpIcon20);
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
            this.tabCapture.Size = new System.Drawing.Size(430, 492);
            this.tabCapture.TabIndex = 5;
            this.tabCapture.Text = "Capture";
            this.tabCapture.UseVisualStyleBackColor = true;
            // 
            // glResetButton
            // 
            this.glResetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.glResetButton.Location = new System.Drawing.Point(153, 465);
            this.glResetButton.Name = "glResetButton";
            this.glResetButton.Size = new System.Drawing.Size(49, 23);
            this.glResetButton.TabIndex = 37;
            this.glResetButton.Text = "reset";
            this.glResetButton.UseVisualStyleBackColor = true;
            // 
            // glMemoryUsage
            // 
            this.glMemoryUsage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.glMemoryUsage.AutoSize = true;
            this.glMemoryUsage.Location = new System.Drawing.Point(7, 470);
            this.glMemoryUsage.Name = "glMemoryUsage";
            this.glMemoryUsage.Size = new System.Drawing.Size(79, 13);
            this.glMemoryUsage.TabIndex = 36;
            this.glMemoryUsage.Text = "Memory usage:";
            // 
            // alt1glInfo
            // 
            this.alt1glInfo.BackColor = System.Drawing.Color.Transparent;
            this.alt1glInfo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("alt1glInfo.BackgroundImage")));
            this.alt1glInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.alt1glInfo.hoverText = null;
            this.alt1glInfo.hoverTitle = null;
            this.alt1glInfo.hoverWidth = 200;
            this.alt1glInfo.Location = new System.Drawing.Point(108, 11);
            this.alt1glInfo.Name = "alt1glInfo";
            this.alt1glInfo.Size = new System.Drawing.Size(16, 16);
            this.alt1glInfo.TabIndex = 32;
            this.toolTip1.SetToolTip(this.alt1glInfo, resources.GetString("alt1glInfo.ToolTip"));
            // 
            // radioAlt1Gl
            // 
            this.radioAlt1Gl.AutoSize = true;
            this.radioAlt1Gl.Location = new System.Drawing.Point(9, 10);
            this.radioAlt1Gl.Name = "radioAlt1Gl";
            this.radioAlt1Gl.Size = new System.Drawing.Size(99, 17);
            this.radioAlt1Gl.TabIndex = 0;
            this.radioAlt1Gl.Text = "GPU Integrated";
            // 
            // overrideRsDPICheckbox
            // 
            this.overrideRsDPICheckbox.AutoSize = true;
            this.overrideRsDPICheckbox.Location = new System.Drawing.Point(9, 165);
            this.overrideRsDPICheckbox.Name = "overrideRsDPICheckbox";
            this.overrideRsDPICheckbox.Size = new System.Drawing.Size(256, 17);
            this.overrideRsDPICheckbox.TabIndex = 35;
            this.overrideRsDPICheckbox.Text = "Disable RS DPI scaling (restart RS after toggling)";
            this.overrideRsDPICheckbox.UseVisualStyleBackColor = true;
            this.overrideRsDPICheckbox.CheckedChanged += new System.EventHandler(this.overrideRsDPICheckbox_CheckedChanged);
            // 
            // helpIcon20
            // 
            this.helpIcon20.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon20.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon20.BackgroundImage")));
            this.helpIcon20.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon20.hoverText = null;
            this.helpIcon20.hoverTitle = null;
            this.helpIcon20.hoverWidth = 200;
            this.helpIcon20.Location = new System.Drawing.Point(346, 165);
            this.helpIcon20.Name = "helpIcon20";
            this.helpIcon20.Size = new System.Drawing.Size(16, 16);
            this.helpIcon20.TabIndex = 33;
            this.toolTip1.SetToolTip(this.helpIcon20, resources.GetString("helpIcon20.ToolTip"));
            // 
            // linkedWindowMulti
            // 
            this.linkedWindowMulti.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkedWindowMulti.CheckOnClick = true;
            this.linkedWindowMulti.Location = new System.Drawing.Point(208, 230);
            this.linkedWindowMulti.Name = "linkedWindowMulti";
            this.linkedWindowMulti.Size = new System.Drawing.Size(216, 124);
            this.linkedWindowMulti.TabIndex = 34;
            // 
            // moreinfoLabel
            // 
            this.moreinfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.moreinfoLabel.AutoSize = true;
            this.moreinfoLabel.Location = new System.Drawing.Point(43, 208);
            this.moreinfoLabel.Name = "moreinfoLabel";
            this.moreinfoLabel.Size = new System.Drawing.Size(115, 13);
            this.moreinfoLabel.TabIndex = 6;
            this.moreinfoLabel.TabStop = true;
            this.moreinfoLabel.Text = "Click here for more info";
            // 
            // captureScalingCheckbox
            // 
            this.captureScalingCheckbox.AutoSize = true;
            this.captureScalingCheckbox.Location = new System.Drawing.Point(9, 119);
            this.captureScalingCheckbox.Name = "captureScalingCheckbox";
            this.captureScalingCheckbox.Size = new System.Drawing.Size(193, 17);
            this.captureScalingCheckbox.TabIndex = 3;
            this.captureScalingCheckbox.Text = "Override high DPI scaling detection";
            this.captureScalingCheckbox.UseVisualStyleBackColor = true;
            // 
            // radioOpenGL
            // 
            this.radioOpenGL.AutoSize = true;
            this.radioOpenGL.Location = new System.Drawing.Point(9, 33);
            this.radioOpenGL.Name = "radioOpenGL";
            this.radioOpenGL.Size = new System.Drawing.Size(105, 17);
            this.radioOpenGL.TabIndex = 1;
            this.radioOpenGL.Text = "OpenGL Capture";
            this.radioOpenGL.UseVisualStyleBackColor = true;
            // 
            // detectionMessage
            // 
            this.detectionMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.detectionMessage.Location = new System.Drawing.Point(6, 230);
            this.detectionMessage.Multiline = true;
            this.detectionMessage.Name = "detectionMessage";
            this.detectionMessage.ReadOnly = true;
            this.detectionMessage.Size = new System.Drawing.Size(193, 229);
            this.detectionMessage.TabIndex = 28;
            // 
            // label15
            // 
            this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(205, 214);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(83, 13);
            this.label15.TabIndex = 26;
            this.label15.Text = "Linked windows";
            // 
            // compatAutoCheckbox
            // 
            this.compatAutoCheckbox.AutoSize = true;
            this.compatAutoCheckbox.Location = new System.Drawing.Point(9, 142);
            this.compatAutoCheckbox.Name = "compatAutoCheckbox";
            this.compatAutoCheckbox.Size = new System.Drawing.Size(283, 17);
            this.compatAutoCheckbox.TabIndex = 4;
            this.compatAutoCheckbox.Text = "Automatically toggle mode if a better mode is detected.";
            this.compatAutoCheckbox.UseVisualStyleBackColor = true;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(130, 13);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(294, 103);
            this.label16.TabIndex = 9;
            this.label16.Text = resources.GetString("label16.Text");
            // 
            // radioDesktop
            // 
            this.radioDesktop.AutoSize = true;
            this.radioDesktop.Location = new System.Drawing.Point(9, 79);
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
            this.radioDirectX.Location = new System.Drawing.Point(9, 56);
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
            this.CaptureTestPanel.Location = new System.Drawing.Point(208, 364);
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
            this.helpIcon9.Location = new System.Drawing.Point(346, 143);
            this.helpIcon9.Name = "helpIcon9";
            this.helpIcon9.Size = new System.Drawing.Size(16, 16);
            this.helpIcon9.TabIndex = 32;
            this.toolTip1.SetToolTip(this.helpIcon9, "This option will automatically detect if a better capture\r\nmethod is available a" +
        "nd swicth Alt1 to it automatically.\r\nYou will get a notification when this happ" +
        "ens.");
            // 
            // helpIcon8
            // 
            this.helpIcon8.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon8.BackgroundImage")));
            this.helpIcon8.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon8.hoverText = null;
            this.helpIcon8.hoverTitle = null;
            this.helpIcon8.hoverWidth = 200;
            this.helpIcon8.Location = new System.Drawing.Point(346, 120);
            this.helpIcon8.Name = "helpIcon8";
            this.helpIcon8.Size = new System.Drawing.Size(16, 16);
            this.helpIcon8.TabIndex = 31;
            this.toolTip1.SetToolTip(this.helpIcon8, resources.GetString("helpIcon8.ToolTip"));
            // 
            // helpIcon18
            // 
            this.helpIcon18.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpIcon18.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon18.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon18.BackgroundImage")));
            this.helpIcon18.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon18.hoverText = null;
            this.helpIcon18.hoverTitle = null;
            this.helpIcon18.hoverWidth = 200;
            this.helpIcon18.Location = new System.Drawing.Point(408, 208);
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
            this.presetTab.Size = new System.Drawing.Size(430, 492);
            this.presetTab.TabIndex = 2;
            this.presetTab.Text = "Window settings";
            this.presetTab.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.helpIcon1);
            this.groupBox6.Controls.Add(this.worldDisplayCheckbox);
            this.groupBox6.Controls.Add(this.helpIcon21);
            this.groupBox6.Controls.Add(this.pingdisplayCheckbox);
            this.groupBox6.Controls.Add(this.helpIcon22);
            this.groupBox6.Controls.Add(this.fpscounterCheckbox);
            this.groupBox6.Controls.Add(this.toolbarCheckbox);
            this.groupBox6.Controls.Add(this.toolbarStyleCheckbox);
            this.groupBox6.Location = new System.Drawing.Point(6, 5);
            this.groupBox6.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox6.Size = new System.Drawing.Size(308, 138);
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
            this.groupBox3.Location = new System.Drawing.Point(6, 148);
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
            this.presetGroupBox.Location = new System.Drawing.Point(6, 291);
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
            this.hotkeysTab.Controls.Add(this.groupBox7);
            this.hotkeysTab.Controls.Add(this.label14);
            this.hotkeysTab.Controls.Add(this.label11);
            this.hotkeysTab.Controls.Add(this.groupBox1);
            this.hotkeysTab.Controls.Add(this.label7);
            this.hotkeysTab.Controls.Add(this.label4);
            this.hotkeysTab.Controls.Add(this.label3);
            this.hotkeysTab.Controls.Add(this.helpIcon17);
            this.hotkeysTab.Controls.Add(this.helpIcon16);
            this.hotkeysTab.Controls.Add(this.helpIcon15);
            this.hotkeysTab.Controls.Add(this.helpIcon5);
            this.hotkeysTab.Controls.Add(this.hotkeySelector5);
            this.hotkeysTab.Controls.Add(this.hotkeySelector4);
            this.hotkeysTab.Controls.Add(this.hotkeySelector3);
            this.hotkeysTab.Controls.Add(this.hotkeySelector2);
            this.hotkeysTab.Controls.Add(this.hotkeySelector1);
            this.hotkeysTab.Location = new System.Drawing.Point(4, 22);
            this.hotkeysTab.Name = "hotkeysTab";
            this.hotkeysTab.Padding = new System.Windows.Forms.Padding(3);
            this.hotkeysTab.Size = new System.Drawing.Size(430, 492);
            this.hotkeysTab.TabIndex = 3;
            this.hotkeysTab.Text = "Hotkeys";
            this.hotkeysTab.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.imgOpenFolder);
            this.groupBox7.Controls.Add(this.imgChangeFolder);
            this.groupBox7.Controls.Add(this.helpIcon2);
            this.groupBox7.Controls.Add(this.imgFolderOutput);
            this.groupBox7.Controls.Add(this.label13);
            this.groupBox7.Controls.Add(this.imgJpgCheckbox);
            this.groupBox7.Controls.Add(this.imgClipboardCheckbox);
            this.groupBox7.Controls.Add(this.imgSaveLocalCheckbox);
            this.groupBox7.Location = new System.Drawing.Point(10, 255);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(341, 147);
            this.groupBox7.TabIndex = 27;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Screen snotshots";
            // 
            // imgOpenFolder
            // 
            this.imgOpenFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.imgOpenFolder.Location = new System.Drawing.Point(166, 114);
            this.imgOpenFolder.Name = "imgOpenFolder";
            this.imgOpenFolder.Size = new System.Drawing.Size(147, 23);
            this.imgOpenFolder.TabIndex = 6;
            this.imgOpenFolder.Text = "Open folder";
            this.imgOpenFolder.UseVisualStyleBackColor = true;
            // 
            // imgChangeFolder
            // 
            this.imgChangeFolder.Location = new System.Drawing.Point(6, 114);
            this.imgChangeFolder.Name = "imgChangeFolder";
            this.imgChangeFolder.Size = new System.Drawing.Size(154, 23);
            this.imgChangeFolder.TabIndex = 5;
            this.imgChangeFolder.Text = "Change folder";
            this.imgChangeFolder.UseVisualStyleBackColor = true;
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
            this.helpIcon2.Location = new System.Drawing.Point(319, 42);
            this.helpIcon2.Name = "helpIcon2";
            this.helpIcon2.Size = new System.Drawing.Size(16, 16);
            this.helpIcon2.TabIndex = 5;
            this.toolTip1.SetToolTip(this.helpIcon2, resources.GetString("helpIcon2.ToolTip"));
            // 
            // imgFolderOutput
            // 
            this.imgFolderOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.imgFolderOutput.Location = new System.Drawing.Point(55, 88);
            this.imgFolderOutput.Name = "imgFolderOutput";
            this.imgFolderOutput.ReadOnly = true;
            this.imgFolderOutput.Size = new System.Drawing.Size(258, 20);
            this.imgFolderOutput.TabIndex = 4;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(9, 91);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(39, 13);
            this.label13.TabIndex = 4;
            this.label13.Text = "Folder:";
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
            // imgSaveLocalCheckbox
            // 
            this.imgSaveLocalCheckbox.AutoSize = true;
            this.imgSaveLocalCheckbox.Location = new System.Drawing.Point(9, 65);
            this.imgSaveLocalCheckbox.Name = "imgSaveLocalCheckbox";
            this.imgSaveLocalCheckbox.Size = new System.Drawing.Size(219, 17);
            this.imgSaveLocalCheckbox.TabIndex = 3;
            this.imgSaveLocalCheckbox.Text = "Save a local copy of all uploaded images";
            this.imgSaveLocalCheckbox.UseVisualStyleBackColor = true;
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
            // launcherTab
            // 
            this.launcherTab.Controls.Add(this.label20);
            this.launcherTab.Controls.Add(this.launcherAccounts);
            this.launcherTab.Controls.Add(this.launcherRefreshButton);
            this.launcherTab.Location = new System.Drawing.Point(4, 22);
            this.launcherTab.Name = "launcherTab";
            this.launcherTab.Padding = new System.Windows.Forms.Padding(3);
            this.launcherTab.Size = new System.Drawing.Size(430, 492);
            this.launcherTab.TabIndex = 6;
            this.launcherTab.Text = "Launcher";
            this.launcherTab.UseVisualStyleBackColor = true;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(12, 26);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(373, 91);
            this.label20.TabIndex = 3;
            this.label20.Text = resources.GetString("label20.Text");
            // 
            // launcherAccounts
            // 
            this.launcherAccounts.AllowUserToAddRows = false;
            this.launcherAccounts.AllowUserToDeleteRows = false;
            this.launcherAccounts.AllowUserToResizeColumns = false;
            this.launcherAccounts.AllowUserToResizeRows = false;
            this.launcherAccounts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.launcherAccounts.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.launcherAccounts.BackgroundColor = System.Drawing.SystemColors.Window;
            this.launcherAccounts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.launcherAccounts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.launcherDisplayNameColumn,
            this.launcherStartmenuColumn,
            this.launcherCheckboxlabel,
            this.launcherLoginButtonColumn});
            this.launcherAccounts.Location = new System.Drawing.Point(6, 165);
            this.launcherAccounts.Name = "launcherAccounts";
            this.launcherAccounts.ReadOnly = true;
            this.launcherAccounts.RowHeadersVisible = false;
            this.launcherAccounts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.launcherAccounts.Size = new System.Drawing.Size(418, 321);
            this.launcherAccounts.TabIndex = 1;
            // 
            // launcherDisplayNameColumn
            // 
            this.launcherDisplayNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.launcherDisplayNameColumn.HeaderText = "Username";
            this.launcherDisplayNameColumn.Name = "launcherDisplayNameColumn";
            this.launcherDisplayNameColumn.ReadOnly = true;
            // 
            // launcherStartmenuColumn
            // 
            this.launcherStartmenuColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.launcherStartmenuColumn.HeaderText = "";
            this.launcherStartmenuColumn.Name = "launcherStartmenuColumn";
            this.launcherStartmenuColumn.ReadOnly = true;
            this.launcherStartmenuColumn.Width = 5;
            // 
            // launcherCheckboxlabel
            // 
            this.launcherCheckboxlabel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.launcherCheckboxlabel.HeaderText = "";
            this.launcherCheckboxlabel.Name = "launcherCheckboxlabel";
            this.launcherCheckboxlabel.ReadOnly = true;
            this.launcherCheckboxlabel.Width = 19;
            // 
            // launcherLoginButtonColumn
            // 
            this.launcherLoginButtonColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.launcherLoginButtonColumn.HeaderText = "";
            this.launcherLoginButtonColumn.Name = "launcherLoginButtonColumn";
            this.launcherLoginButtonColumn.ReadOnly = true;
            this.launcherLoginButtonColumn.Width = 5;
            // 
            // launcherRefreshButton
            // 
            this.launcherRefreshButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.launcherRefreshButton.Location = new System.Drawing.Point(100, 136);
            this.launcherRefreshButton.Name = "launcherRefreshButton";
            this.launcherRefreshButton.Size = new System.Drawing.Size(229, 23);
            this.launcherRefreshButton.TabIndex = 0;
            this.launcherRefreshButton.Text = "Load logged in accounts";
            this.launcherRefreshButton.UseVisualStyleBackColor = true;
            // 
            // otherTab
            // 
            this.otherTab.Controls.Add(this.groupBox4);
            this.otherTab.Controls.Add(this.groupBox8);
            this.otherTab.Controls.Add(this.groupBox2);
            this.otherTab.Location = new System.Drawing.Point(4, 22);
            this.otherTab.Name = "otherTab";
            this.otherTab.Padding = new System.Windows.Forms.Padding(3);
            this.otherTab.Size = new System.Drawing.Size(430, 492);
            this.otherTab.TabIndex = 1;
            this.otherTab.Text = "Other";
            this.otherTab.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.glMoreInfoLink);
            this.groupBox4.Controls.Add(this.label22);
            this.groupBox4.Controls.Add(this.label21);
            this.groupBox4.Controls.Add(this.openglCheckbox);
            this.groupBox4.Location = new System.Drawing.Point(6, 201);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(335, 125);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "OpenGL API Preview";
            // 
            // glMoreInfoLink
            // 
            this.glMoreInfoLink.AutoSize = true;
            this.glMoreInfoLink.Location = new System.Drawing.Point(236, 101);
            this.glMoreInfoLink.Name = "glMoreInfoLink";
            this.glMoreInfoLink.Size = new System.Drawing.Size(85, 13);
            this.glMoreInfoLink.TabIndex = 56;
            this.glMoreInfoLink.TabStop = true;
            this.glMoreInfoLink.Text = "More information";
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(8, 16);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(313, 32);
            this.label22.TabIndex = 55;
            this.label22.Text = "Enables experimental OpenGL API in trusted apps. This lets apps see and overlay i" +
    "nto the 3D game.";
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(8, 56);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(313, 27);
            this.label21.TabIndex = 54;
            this.label21.Text = "WARNING - Experimental and might crash game.\r\nDo not use in high-risk gameplay!";
            // 
            // openglCheckbox
            // 
            this.openglCheckbox.AutoSize = true;
            this.openglCheckbox.Location = new System.Drawing.Point(9, 100);
            this.openglCheckbox.Name = "openglCheckbox";
            this.openglCheckbox.Size = new System.Drawing.Size(184, 17);
            this.openglCheckbox.TabIndex = 53;
            this.openglCheckbox.Text = "Enable experimental OpenGL API";
            this.openglCheckbox.UseVisualStyleBackColor = true;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.viewLogButton);
            this.groupBox8.Controls.Add(this.advancedSettingsButton);
            this.groupBox8.Controls.Add(this.label18);
            this.groupBox8.Controls.Add(this.openMessagesButton);
            this.groupBox8.Controls.Add(this.label2);
            this.groupBox8.Controls.Add(this.label17);
            this.groupBox8.Location = new System.Drawing.Point(6, 331);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(335, 154);
            this.groupBox8.TabIndex = 2;
            this.groupBox8.TabStop = false;
            // 
            // viewLogButton
            // 
            this.viewLogButton.Location = new System.Drawing.Point(6, 122);
            this.viewLogButton.Name = "viewLogButton";
            this.viewLogButton.Size = new System.Drawing.Size(118, 23);
            this.viewLogButton.TabIndex = 6;
            this.viewLogButton.Text = "View console";
            this.viewLogButton.UseVisualStyleBackColor = true;
            // 
            // advancedSettingsButton
            // 
            this.advancedSettingsButton.Location = new System.Drawing.Point(6, 68);
            this.advancedSettingsButton.Name = "advancedSettingsButton";
            this.advancedSettingsButton.Size = new System.Drawing.Size(118, 23);
            this.advancedSettingsButton.TabIndex = 6;
            this.advancedSettingsButton.Text = "Advanced Settings";
            this.advancedSettingsButton.UseVisualStyleBackColor = true;
            // 
            // label18
            // 
            this.label18.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label18.Location = new System.Drawing.Point(130, 122);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(199, 27);
            this.label18.TabIndex = 0;
            this.label18.Text = "Various internal events and errors are logged to the console. The console can hel" +
    "p find hard to track errors.";
            // 
            // openMessagesButton
            // 
            this.openMessagesButton.Location = new System.Drawing.Point(6, 16);
            this.openMessagesButton.Name = "openMessagesButton";
            this.openMessagesButton.Size = new System.Drawing.Size(118, 23);
            this.openMessagesButton.TabIndex = 6;
            this.openMessagesButton.Text = "Open Messages";
            this.openMessagesButton.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Location = new System.Drawing.Point(130, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(199, 54);
            this.label2.TabIndex = 0;
            this.label2.Text = "These settings will fix certain special cases. Be careful with the changes you ma" +
    "ke.";
            // 
            // label17
            // 
            this.label17.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label17.Location = new System.Drawing.Point(130, 16);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(199, 54);
            this.label17.TabIndex = 22;
            this.label17.Text = "You can get messages about new apps or other big updates to the website.";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.updateTrackDropdown);
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.helpIcon19);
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
            this.groupBox2.Size = new System.Drawing.Size(335, 189);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Installation info";
            // 
            // updateTrackDropdown
            // 
            this.updateTrackDropdown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.updateTrackDropdown.FormattingEnabled = true;
            this.updateTrackDropdown.Location = new System.Drawing.Point(225, 111);
            this.updateTrackDropdown.Name = "updateTrackDropdown";
            this.updateTrackDropdown.Size = new System.Drawing.Size(82, 21);
            this.updateTrackDropdown.TabIndex = 19;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(8, 114);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(92, 13);
            this.label19.TabIndex = 18;
            this.label19.Text = "Auto-update track";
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
            this.helpIcon19.Location = new System.Drawing.Point(313, 114);
            this.helpIcon19.Name = "helpIcon19";
            this.helpIcon19.Size = new System.Drawing.Size(16, 16);
            this.helpIcon19.TabIndex = 6;
            this.toolTip1.SetToolTip(this.helpIcon19, resources.GetString("helpIcon19.ToolTip"));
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
            this.label9.Size = new System.Drawing.Size(101, 13);
            this.label9.TabIndex = 16;
            this.label9.Text = "Image Acceleration:";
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
            this.updateonstartCheckBox.Location = new System.Drawing.Point(9, 88);
            this.updateonstartCheckBox.Name = "updateonstartCheckBox";
            this.updateonstartCheckBox.Size = new System.Drawing.Size(163, 17);
            this.updateonstartCheckBox.TabIndex = 4;
            this.updateonstartCheckBox.Text = "Check for updates on startup";
            this.updateonstartCheckBox.UseVisualStyleBackColor = true;
            // 
            // updateButton
            // 
            this.updateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.updateButton.Location = new System.Drawing.Point(225, 84);
            this.updateButton.Name = "updateButton";
            this.updateButton.Size = new System.Drawing.Size(104, 23);
            this.updateButton.TabIndex = 5;
            this.updateButton.Text = "Check now";
            this.updateButton.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 155);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(103, 13);
            this.label10.TabIndex = 14;
            this.label10.Text = "Browser (Chromium):";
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
            // helpIcon1
            // 
            this.helpIcon1.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon1.BackgroundImage = global::Velrorel.Alt1.Properties.Resources.helpicon;
            this.helpIcon1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon1.hoverText = null;
            this.helpIcon1.hoverTitle = null;
            this.helpIcon1.hoverWidth = 200;
            this.helpIcon1.Location = new System.Drawing.Point(286, 89);
            this.helpIcon1.Name = "helpIcon1";
            this.helpIcon1.Size = new System.Drawing.Size(16, 16);
            this.helpIcon1.TabIndex = 46;
            this.toolTip1.SetToolTip(this.helpIcon1, "Shows your current world on the toolbar.");
            // 
            // worldDisplayCheckbox
            // 
            this.worldDisplayCheckbox.AutoSize = true;
            this.worldDisplayCheckbox.Location = new System.Drawing.Point(10, 89);
            this.worldDisplayCheckbox.Name = "worldDisplayCheckbox";
            this.worldDisplayCheckbox.Size = new System.Drawing.Size(235, 17);
            this.worldDisplayCheckbox.TabIndex = 42;
            this.worldDisplayCheckbox.Text = "Show current world on toolbar (experimental)";
            this.worldDisplayCheckbox.UseVisualStyleBackColor = true;
            // 
            // helpIcon21
            // 
            this.helpIcon21.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon21.BackgroundImage = global::Velrorel.Alt1.Properties.Resources.helpicon;
            this.helpIcon21.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon21.hoverText = null;
            this.helpIcon21.hoverTitle = null;
            this.helpIcon21.hoverWidth = 200;
            this.helpIcon21.Location = new System.Drawing.Point(286, 66);
            this.helpIcon21.Name = "helpIcon21";
            this.helpIcon21.Size = new System.Drawing.Size(16, 16);
            this.helpIcon21.TabIndex = 45;
            this.toolTip1.SetToolTip(this.helpIcon21, "Shows your current ping on the toolbar. The ping\r\nupdates very slowly to prevent" +
        " overloading jagex\'\r\nservers.");
            // 
            // pingdisplayCheckbox
            // 
            this.pingdisplayCheckbox.AutoSize = true;
            this.pingdisplayCheckbox.Location = new System.Drawing.Point(10, 66);
            this.pingdisplayCheckbox.Name = "pingdisplayCheckbox";
            this.pingdisplayCheckbox.Size = new System.Drawing.Size(194, 17);
            this.pingdisplayCheckbox.TabIndex = 41;
            this.pingdisplayCheckbox.Text = "Show ping on toolbar (experimental)";
            this.pingdisplayCheckbox.UseVisualStyleBackColor = true;
            // 
            // helpIcon22
            // 
            this.helpIcon22.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon22.BackgroundImage = global::Velrorel.Alt1.Properties.Resources.helpicon;
            this.helpIcon22.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon22.hoverText = null;
            this.helpIcon22.hoverTitle = null;
            this.helpIcon22.hoverWidth = 200;
            this.helpIcon22.Location = new System.Drawing.Point(286, 113);
            this.helpIcon22.Name = "helpIcon22";
            this.helpIcon22.Size = new System.Drawing.Size(16, 16);
            this.helpIcon22.TabIndex = 44;
            this.toolTip1.SetToolTip(this.helpIcon22, "Displays the current fps on the toolbar on the\r\nRunescape client");
            // 
            // fpscounterCheckbox
            // 
            this.fpscounterCheckbox.AutoSize = true;
            this.fpscounterCheckbox.Location = new System.Drawing.Point(10, 113);
            this.fpscounterCheckbox.Name = "fpscounterCheckbox";
            this.fpscounterCheckbox.Size = new System.Drawing.Size(159, 17);
            this.fpscounterCheckbox.TabIndex = 43;
            this.fpscounterCheckbox.Text = "Show fps counter on toolbar";
            this.fpscounterCheckbox.UseVisualStyleBackColor = true;
            // 
            // SettingsWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(462, 542);
            this.Controls.Add(this.settingsTabs);
            this.DoubleBuffered = true;
            this.Icon = global::Velrorel.Alt1.Properties.Resources.icon;
            this.MinimumSize = new System.Drawing.Size(428, 444);
            this.Name = "SettingsWindow";
            this.Text = "Alt1 Settings";
            this.TopMost = true;
            this.settingsTabs.ResumeLayout(false);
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
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.launcherTab.ResumeLayout(false);
            this.launcherTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.launcherAccounts)).EndInit();
            this.otherTab.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        private TabControl settingsTabs;
        private TabPage appTab;
        private TabPage otherTab;
        /// <summary>
        /// RowGridView raises rowOrderChanged with the moved and target row indexes that
        /// InstalledAppsTable_rowOrderChanged maps to folders and bookmarks.
        /// </summary>
        private RowGridView installedAppsTable;
        private GroupBox domainBox;
        private CheckBox pixelEventsCheckBox;
        private CheckBox pixelAccessCheckBox;
        private GroupBox appBox;
        private TabPage presetTab;
        private GroupBox presetGroupBox;
        private Button deletePresetButton;
        private Button ChangePresetNameButton;
        private TextBox presetNameTextBox;
        private Button newPresetButton;
        private CheckBox tooltipCheckBox;
        private CheckBox addressbarCheckBox;
        private TabPage hotkeysTab;
        private Label label3;
        private HotkeySelector hotkeySelector2;
        private Label label4;
        private HotkeySelector hotkeySelector1;
        private CheckBox snapResizeCheckBox;
        private CheckBox runOnStartCheckBox;
        private Button savePresetButton;
        private Button loadPresetButton;
        private Label label7;
        private HotkeySelector hotkeySelector3;
        private Label alt1VersionLabel;
        private Label label8;
        private Label chromiumVersionLabel;
        private Label label10;
        private CheckBox pinnedCheckbox;
        private CheckBox allowPinCheckbox;
        private GroupBox groupBox2;
        private Button updateButton;
        private GroupBox groupBox3;
        private Label label12;
        private ComboBox skinDropDown;
        private CheckBox titlebarCheckbox;
        private Button skinFolderButton;
        private ToolTip toolTip1;
        private HelpIcon helpIcon3;
        private HelpIcon helpIcon7;
        private HelpIcon helpIcon10;
        private HelpIcon helpIcon11;
        private HelpIcon helpIcon12;
        private HelpIcon helpIcon13;
        private HelpIcon helpIcon14;
        private CheckBox updateonstartCheckBox;
        private CheckBox rightclickCheckbox;
        private GroupBox groupBox1;
        private HelpIcon helpIcon6;
        /// <summary>
        /// Holds DropDownItem entries: "None" with a null value, then web and app handler choices.
        /// </summary>
        private ComboBox playerComboBox;
        private ComboBox objectComboBox;
        private Label label5;
        private Label label6;
        private CheckBox schemeCheckbox;
        private TabPage tabCapture;
        private Label label16;
        private RadioButton radioDesktop;
        private RadioButton radioDirectX;
        /// <summary>
        /// Shows the latest capture as its background image, zoomed; double-buffered through
        /// reflection in the constructor.
        /// </summary>
        private Panel CaptureTestPanel;
        private CheckBox compatAutoCheckbox;
        /// <summary>
        /// Holds preset names as strings; DrawPresets refills it, and its Click handler reads the
        /// selected string back as the preset key.
        /// </summary>
        private ListBox presetList;
        private HelpIcon helpIcon4;
        private Label label1;
        private ComboBox presetLinkDropdown;
        private Label label11;
        private HotkeySelector hotkeySelector4;
        private Label label14;
        private HotkeySelector hotkeySelector5;
        private HelpIcon helpIcon17;
        private HelpIcon helpIcon16;
        private HelpIcon helpIcon15;
        private HelpIcon helpIcon5;
        private HelpIcon helpIcon18;
        private Label label15;
        /// <summary>
        /// Read-only box that receives the joined bullet messages from DrawCaptureTask.
        /// </summary>
        private TextBox detectionMessage;
        private GroupBox groupBox8;
        private Button openMessagesButton;
        private Label label17;
        private CheckBox shortcutsCheckbox;
        private Label label2;
        private Button advancedSettingsButton;
        private RadioButton radioOpenGL;
        private CheckBox captureScalingCheckbox;
        private HelpIcon helpIcon9;
        private HelpIcon helpIcon8;
        private Button addMissingAppsButton;
        private Panel panel1;
        private CheckBox toolbarCheckbox;
        private GroupBox groupBox6;
        private CheckBox toolbarStyleCheckbox;
        private LinkLabel moreinfoLabel;
        private DataGridViewImageColumn appIconColumn;
        private DataGridViewTextBoxColumn appNameColumn;
        private DataGridViewTextBoxColumn appDomainColumn;
        private DataGridViewButtonColumn openAppColumn;
        private DataGridViewButtonColumn settingsColumn;
        private DataGridViewButtonColumn deleteColumn;
        /// <summary>
        /// Items are LinkableWindow objects; a check means the window is linked as an RsInstance.
        /// </summary>
        private CheckedListBox linkedWindowMulti;
        private Label cpuFeatureLabel;
        private Label label9;
        private HelpIcon helpIcon19;
        private Button viewLogButton;
        private Label label18;
        private CheckBox overrideRsDPICheckbox;
        private HelpIcon helpIcon20;
        private TabPage launcherTab;
        private DataGridView launcherAccounts;
        private Button launcherRefreshButton;
        private RadioButton radioAlt1Gl;
        private HelpIcon alt1glInfo;
        private GroupBox groupBox7;
        private Button imgChangeFolder;
        private HelpIcon helpIcon2;
        private TextBox imgFolderOutput;
        private Label label13;
        private Button imgOpenFolder;
        private CheckBox imgJpgCheckbox;
        private CheckBox imgClipboardCheckbox;
        private CheckBox imgSaveLocalCheckbox;
        private Label label20;
        private DataGridViewTextBoxColumn launcherDisplayNameColumn;
        /// <summary>
        /// Check box column showing whether a start-menu entry exists for the row's account.
        /// </summary>
        private DataGridViewCheckBoxColumn launcherStartmenuColumn;
        private DataGridViewTextBoxColumn launcherCheckboxlabel;
        private DataGridViewButtonColumn launcherLoginButtonColumn;
        /// <summary>
        /// Shows GL heap usage in megabytes; hidden when the session reports no heap.
        /// </summary>
        private Label glMemoryUsage;
        private Button glResetButton;
        private HelpIcon helpGpuPermission;
        private CheckBox gpuApiCheckBox;
        /// <summary>
        /// Holds one DropDownItem per SquirrelUpdateTrack, added in the constructor.
        /// </summary>
        private ComboBox updateTrackDropdown;
        private Label label19;
        private GroupBox groupBox4;
        private CheckBox openglCheckbox;
        private Label label22;
        private Label label21;
        private LinkLabel glMoreInfoLink;
        private HelpIcon helpIcon1;
        private CheckBox worldDisplayCheckbox;
        private HelpIcon helpIcon21;
        private CheckBox pingdisplayCheckbox;
        private HelpIcon helpIcon22;
        private CheckBox fpscounterCheckbox;
    }
}
