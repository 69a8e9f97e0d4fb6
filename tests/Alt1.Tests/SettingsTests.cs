/*
 * Drives the settings window, advanced settings, quick menu, app settings and news window on the
 * program's main thread and checks both the live config and the config.json written to disk. Each
 * test starts from a new config holding the two default apps (Clock at the root and Notes inside
 * the Tools folder) and leaves with every window it may open closed, so the next test's wait for a
 * visible window sees a newly opened one. Private controls are reached by field name, and input is
 * simulated by invoking the controls' protected On* handlers through reflection, so the controls'
 * own event code runs. Hotkey tests send real key presses through xdotool, which needs an X
 * display.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Velrorel.Alt1;
using Velrorel.Alt1.BoundObject;
using Velrorel.Alt1.customControls;
using Velrorel.Alt1.mainWindows;
using Velrorel.Alt1.menus;
using Xunit;
using static Alt1.Tests.TestProgram;

namespace Alt1.Tests
{
    /// <summary>
    /// The settings window, advanced settings, quick menu and news window, opened as the program
    /// opens them; clicks and keys go through the controls' own handlers.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// The Clock default app's config URL on the local test server; it is the key used to look
        /// the app up, open it and compare bookmarks.
        /// </summary>
        const string clockUrl = server + "/apps/clock/appconfig.json";
        /// <summary>
        /// Lets the reflection helpers reach private designer fields and protected handlers such as
        /// OnClick or OnCellClick.
        /// </summary>
        const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Start runs the program only once per test run, but every test gets a new data folder and
        /// config, so hotkeys are registered again from that config.
        /// </summary>
        public SettingsTests()
        {
            Start();
            NewConfig();
            OnMain(() => Alt1ApplicationContext.SetHotKeys());
        }

        /// <summary>
        /// Each list is copied with ToList before closing, because closing a form removes it from
        /// Application.OpenForms and would change the collection while it is being enumerated.
        /// </summary>
        public void Dispose()
        {
            OnMain(() =>
            {
                Program.context.allAppWindows.ToList().ForEach(w => w.Close());
                var types = new[] { typeof(SettingsWindow), typeof(SettingsAdvanced), typeof(QuickMenu), typeof(QuickMenuSub), typeof(NewsWindow), typeof(AreaSelector) };
                Application.OpenForms.Cast<Form>().Where(f => types.Contains(f.GetType())).ToList().ForEach(f => f.Close());
            });
        }

        /// <summary>
        /// GetField returns null for an unknown name, so a mistyped field fails here with a
        /// NullReferenceException rather than with a clear message.
        /// </summary>
        static T Get<T>(object o, string field) => (T)o.GetType().GetField(field, any).GetValue(o);

        /// <summary>
        /// Invokes the handler with a single event argument, so the control raises its public
        /// events as it would on real input; exceptions come back wrapped in
        /// TargetInvocationException.
        /// </summary>
        static void Call(Control c, string method, EventArgs e) => c.GetType().GetMethod(method, any).Invoke(c, new object[] { e });

        /// <summary>
        /// Returns null once the app is no longer installed, which the removal test relies on.
        /// </summary>
        static AppConfig App(string url) => AppConfig.GetAppconfig(new Uri(url));

        static string Tab(SettingsWindow w) => Get<TabControl>(w, "settingsTabs").SelectedTab.Name;

        static string[] Texts(Control c) => Lib.FindChildControls<ListButton>(c).Select(b => b.appText).ToArray();

        /// <summary>
        /// Reads the name column (index 1) of each row; in a subfolder the first row is "..", so
        /// row indexes shift by one.
        /// </summary>
        static string[] Rows(DataGridView grid) => grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value).ToArray();

        /// <summary>
        /// Opens the window through the same alt1: URL a link would use, then waits up to the
        /// default 10 s for it to show.
        /// </summary>
        static SettingsWindow Settings(string tab)
        {
            Alt1Commands.ProcessUrl("alt1:showsettings/" + tab, CommandSource.Unkown);
            Assert.True(WaitFor(() => SettingsWindow.currentWindow?.Visible == true));
            return SettingsWindow.currentWindow;
        }

        [Theory]
        [InlineData("[web] Player lookup", false, server + "/pp-%s")]
        [InlineData("[app] Clock (127.0.0.1)", true, clockUrl)]
        [InlineData("None", null, null)]
        public void PlayerDropdownMakesTheMainHandler(string item, bool? isapp, string url)
        {
            OnMain(() =>
            {
                // Gives Clock a "player" request handler so the dropdown can offer it as an app
                // entry.
                App(clockUrl).requestHandlers.Add(new AppRequestHandler { handlerName = "player" });
                Config.current.MakeMainHandlerWeb("player", "http://other/%s");
            });
            var window = Settings("hotkeys");
            var box = Get<ComboBox>(window, "playerComboBox");
            OnMain(() =>
            {
                window.DrawApplist();
                // First throws if the dropdown holds no entry with that text.
                box.SelectedItem = box.Items.Cast<object>().First(i => i.ToString() == item);
                Call(box, "OnSelectionChangeCommitted", EventArgs.Empty);
                // Redrawing after the commit checks that the selection is rebuilt from the saved
                // handler, not just left from the click.
                window.DrawApplist();
            });
            var handler = Config.current.GetHandler("player");
            Assert.Equal(isapp, handler?.isapp);
            Assert.Equal(url, handler?.url);
            Assert.Equal(item, OnMain(() => box.SelectedItem.ToString()));
        }

        [Fact]
        public void RemoveButtonClosesAndRemovesTheAppAndOffersItBack()
        {
            // Clock is opened first so removal must also close its window.
            Alt1Commands.ProcessUrl("alt1:openapp/" + clockUrl, CommandSource.Unkown);
            Assert.True(WaitFor(() => Program.context.allAppWindows.Any(w => w.appConfig?.bookmarkUrl == clockUrl)));
            var window = Settings("apps");
            var grid = Get<DataGridView>(window, "installedAppsTable");
            // The click lands on the delete column of Clock's row; Array.IndexOf gives -1 if Clock
            // is not listed.
            OnMain(() => Call(grid, "OnCellClick", new DataGridViewCellEventArgs(grid.Columns["deleteColumn"].Index, Array.IndexOf(Rows(grid), "Clock"))));
            Assert.True(WaitFor(() => !Rows(grid).Contains("Clock") && !Program.context.allAppWindows.Any()));
            Assert.Null(App(clockUrl));
            // Reads config.json from disk to check the removal was saved, not only made in memory.
            Assert.DoesNotContain(JObject.Parse(File.ReadAllText(Program.filePath + "config.json"))["bookmarks"], b => (string)b["bookmarkUrl"] == clockUrl);
            // With a default app gone, the button offering missing apps is expected to appear.
            Assert.True(WaitFor(() => Get<Button>(window, "addMissingAppsButton").Visible));
        }

        [Fact]
        public void PermissionBoxesEditTheHostOfTheSelectedApp()
        {
            var window = Settings("apps");
            var grid = Get<DataGridView>(window, "installedAppsTable");
            OnMain(() =>
            {
                // Selecting Clock's row chooses the app whose host the permission boxes edit.
                grid.CurrentCell = grid.Rows[Array.IndexOf(Rows(grid), "Clock")].Cells[1];
                Call(Get<CheckBox>(window, "pixelEventsCheckBox"), "OnClick", EventArgs.Empty);
            });
            Assert.Equal("Permissions for 127.0.0.1", OnMain(() => Get<GroupBox>(window, "domainBox").Text));
            // The pixel events box is expected to set the Gamestate flag on the host's
            // permissions.
            Assert.True(App(clockUrl).GetHostConfig().permissions.HasFlag(Permission.Gamestate));
        }

        /// <summary>
        /// Fakes the end of a row drag: the drag state is set by hand and the mouse is released 5
        /// px inside the target row's rectangle; both names are looked up before the drop.
        /// </summary>
        static void Drag(RowGridView grid, string from, string to)
        {
            OnMain(() =>
            {
                var target = grid.GetRowDisplayRectangle(Array.IndexOf(Rows(grid), to), false);
                grid.draggingrow = Array.IndexOf(Rows(grid), from);
                grid.dragging = true;
                Call(grid, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, target.X + 5, target.Y + 5, 0));
            });
        }

        /// <summary>
        /// Trace: Clock dropped on Tools moves into that folder, whose rows become "..", Clock,
        /// Notes; dropping Notes on Clock puts Notes first; dropping Clock on ".." moves it back to
        /// the root. The saved bookmarks list Notes under /Tools/ and then Clock under /.
        /// </summary>
        [Fact]
        public void DragsInTheAppGridMoveAndReorderAppsAndPersist()
        {
            var window = Settings("apps");
            var grid = Get<RowGridView>(window, "installedAppsTable");
            Drag(grid, "Clock", "Tools");
            // Single throws unless the root holds exactly one folder, Tools.
            OnMain(() => window.BrowseFolder(Config.current.rootfolder.children.Single()));
            Assert.Equal(new[] { "..", "Clock", "Notes" }, OnMain(() => Rows(grid)));
            Drag(grid, "Notes", "Clock");
            Assert.Equal(new[] { "..", "Notes", "Clock" }, OnMain(() => Rows(grid)));
            Drag(grid, "Clock", "..");
            // Closing the window is what writes the new order to config.json read below.
            OnMain(() => window.Close());
            var saved = JObject.Parse(File.ReadAllText(Program.filePath + "config.json"))["bookmarks"];
            Assert.Equal(new[] { "Notes:/Tools/", "Clock:/" }, saved.Select(b => b["appName"] + ":" + b["folder"]));
        }

        /// <summary>
        /// Two presets are made, then one is renamed to "Preset 1"; the list must hold only that
        /// one name, so the renamed preset replaces an existing preset of the same name, and one
        /// delete leaves none.
        /// </summary>
        [Fact]
        public void RenamedPresetIsListedByItsNewNameAndReplacesOneOfThatName()
        {
            var window = Settings("window");
            OnMain(() =>
            {
                Get<Button>(window, "newPresetButton").PerformClick();
                Get<Button>(window, "newPresetButton").PerformClick();
                Get<TextBox>(window, "presetNameTextBox").Text = "Preset 1";
                Get<Button>(window, "ChangePresetNameButton").PerformClick();
            });
            Assert.Equal(new[] { "Preset 1" }, OnMain(() => Get<ListBox>(window, "presetList").Items.Cast<string>().ToArray()));
            OnMain(() => Get<Button>(window, "deletePresetButton").PerformClick());
            Assert.Empty(Config.current.presets);
        }

        /// <summary>
        /// Holds Alt while pressing the key, with 0.1 s pauses, as real X events, so the program's
        /// global hotkey registration is exercised; it blocks until xdotool exits.
        /// </summary>
        static void Press(string key) => Process.Start("xdotool", "keydown alt sleep 0.1 keydown " + key + " sleep 0.1 keyup " + key + " sleep 0.1 keyup alt").WaitForExit();

        [Fact]
        public void ReboundHotkeyAnswersOnItsNewKeyAndPlainKeysAreRefused()
        {
            var window = Settings("hotkeys");
            var selector = Get<Control>(window, "hotkeySelector2");
            // A key with no modifier must be refused with a message in the selector and leave
            // hotkey2 at its default.
            OnMain(() => Call(selector, "OnKeyUp", new KeyEventArgs(Keys.K)));
            Assert.Equal("'K' not allowed", OnMain(() => selector.Text));
            Assert.Equal(Constants.defaultHotkey2, Config.current.hotkey2);

            // Alt+8 must be saved to disk at once, without closing the window.
            OnMain(() => Call(selector, "OnKeyUp", new KeyEventArgs(Keys.Alt | Keys.D8)));
            Assert.Equal((int)(Keys.Alt | Keys.D8), (int)JObject.Parse(File.ReadAllText(Program.filePath + "config.json"))["hotkey2"]);
            Press("2");
            // Gives the old Alt+2 time to open an area selector if it still did, since an absence
            // can't be waited for.
            Thread.Sleep(1500);
            Assert.Empty(OnMain(() => Application.OpenForms.OfType<AreaSelector>().ToList()));
            Press("8");
            Assert.True(WaitFor(() => Application.OpenForms.OfType<AreaSelector>().Any()));
        }

        /// <summary>
        /// testred is a full copy of the default skin and is accepted; testbroken holds only
        /// skin.json and is expected to be refused, leaving the default skin selected and used by
        /// new app windows.
        /// </summary>
        [Theory]
        [InlineData("testred", "testred")]
        [InlineData("testbroken", "default")]
        public void ChosenSkinIsUsedByNewAppWindowsOrRefused(string skin, string used)
        {
            Directory.CreateDirectory(Path.Combine(SkinManager.skinFolder, "testbroken"));
            File.Copy(Path.Combine(SkinManager.skinFolder, "default", "skin.json"), Path.Combine(SkinManager.skinFolder, "testbroken", "skin.json"), true);
            Directory.CreateDirectory(Path.Combine(SkinManager.skinFolder, "testred"));
            foreach (var file in Directory.GetFiles(Path.Combine(SkinManager.skinFolder, "default")))
            {
                File.Copy(file, Path.Combine(SkinManager.skinFolder, "testred", Path.GetFileName(file)), true);
            }
            try
            {
                // Rescans the skin folder so the dropdown lists the two new folders.
                OnMain(() => SkinManager.DetectSkins());
                var window = Settings("window");
                var box = Get<ComboBox>(window, "skinDropDown");
                OnMain(() =>
                {
                    box.SelectedItem = box.Items.Cast<object>().First(i => i.ToString() == skin);
                    Call(box, "OnSelectionChangeCommitted", EventArgs.Empty);
                });
                Assert.Equal(used, Config.current.skinId);
                Assert.Equal(used, OnMain(() => box.SelectedItem.ToString()));
                Alt1Commands.ProcessUrl("alt1:openapp/" + clockUrl, CommandSource.Unkown);
                Assert.True(WaitFor(() => Program.context.allAppWindows.Any(w => w.currentSkin?.id == used)));
            }
            finally
            {
                OnMain(() => SkinManager.SetSkin("default"));
                Directory.Delete(Path.Combine(SkinManager.skinFolder, "testred"), true);
                Directory.Delete(Path.Combine(SkinManager.skinFolder, "testbroken"), true);
                OnMain(() => SkinManager.DetectSkins());
                // The skin balloon closes after 2 s; one left open breaks the tray icon's finalizer.
                Thread.Sleep(2500);
            }
        }

        /// <summary>
        /// FakeLauncher returns the launcher folder in use, which finally restores for later tests.
        /// </summary>
        [Fact]
        public void LauncherTabListsTheAccounts()
        {
            var folder = FakeLauncher();
            try
            {
                var window = Settings("apps");
                var grid = Get<DataGridView>(window, "launcherAccounts");
                OnMain(() =>
                {
                    Get<TabControl>(window, "settingsTabs").SelectedTab = Get<TabPage>(window, "launcherTab");
                    // Refresh reads the accounts from the launcher folder; the grid is expected to
                    // end with two rows, the second named as the test server's session account.
                    Get<Button>(window, "launcherRefreshButton").PerformClick();
                });
                Assert.True(WaitFor(() => grid.Rows.Count == 2));
                Assert.Equal("Velro Iron", OnMain(() => grid.Rows[1].Cells[0].Value));
            }
            finally
            {
                GameLauncher.launcherFolder = folder;
            }
        }

        static SettingsAdvanced Advanced()
        {
            Alt1Commands.ProcessUrl("alt1:showsettings/advanced", CommandSource.Unkown);
            Assert.True(WaitFor(() => SettingsAdvanced.currentWindow?.Visible == true));
            return SettingsAdvanced.currentWindow;
        }

        /// <summary>
        /// Two steps: ticking debug draw and closing the window must save debugDraw to disk; then
        /// the reset button must clear it, untick the box in the open window and redraw the open
        /// settings grid at the root (no ".." row) even after it was moved into Tools.
        /// </summary>
        [Fact]
        public void AdvancedSavesOnCloseAndResetEverythingResetsTheOpenWindows()
        {
            var window = Settings("apps");
            var grid = Get<DataGridView>(window, "installedAppsTable");
            var advanced = Advanced();
            OnMain(() =>
            {
                Call(Get<CheckBox>(advanced, "debugdrawCheckbox"), "OnClick", EventArgs.Empty);
                advanced.Close();
            });
            Assert.True((bool)JObject.Parse(File.ReadAllText(Program.filePath + "config.json"))["debugDraw"]);

            advanced = Advanced();
            OnMain(() =>
            {
                window.BrowseFolder(Config.current.rootfolder.children.Single());
                Get<Button>(advanced, "resetButton").PerformClick();
            });
            Assert.False(Config.current.debugDraw);
            Assert.False(OnMain(() => Get<CheckBox>(advanced, "debugdrawCheckbox").Checked));
            Assert.True(WaitFor(() => Rows(grid).SequenceEqual(new[] { "Tools", "Clock" })));
        }

        [Fact]
        public void QuickMenuOpenedAsTheToolbarDoesListsAppsFoldersAndNews()
        {
            var menu = OnMain(() =>
            {
                // Built and shown as the toolbar builds it for the default game instance; the news
                // entry arrives later, hence the wait.
                var m = new QuickMenu(RsInstance.Default);
                m.Show();
                return m;
            });
            Assert.True(WaitFor(() => Texts(menu).Contains("Welcome to Alt1")));
            Assert.Contains("Clock", OnMain(() => Texts(menu)));
            var tools = OnMain(() => Lib.FindChildControls<ListButton>(menu).First(b => b.appText == "Tools"));
            OnMain(() => Call(tools, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)));
            var sub = OnMain(() => Application.OpenForms.OfType<QuickMenuSub>().Single());
            Assert.Equal(new[] { "Notes" }, OnMain(() => Texts(sub)));
            // The folder's submenu must open beside its button, within 40 px of the button's
            // screen top.
            Assert.InRange(OnMain(() => sub.Top - tools.PointToScreen(System.Drawing.Point.Empty).Y), -40, 40);
        }

        [Fact]
        public void ListButtonClickClosesOnlyWhileItShowsTheCloseButton()
        {
            var counts = OnMain(() =>
            {
                var b = new AppListButton { Width = 131, Height = 24, showCloseButton = true };
                int closed = 0, clicked = 0;
                b.CloseClicked += s => closed++;
                b.Click += (s, e) => clicked++;
                using (var bmp = new System.Drawing.Bitmap(b.Width, b.Height))
                using (var g = System.Drawing.Graphics.FromImage(bmp))
                {
                    // Painting once first lets the button lay out its close area before the
                    // clicks.
                    Call(b, "OnPaint", new PaintEventArgs(g, b.ClientRectangle));
                }
                // Puts the pointer 12 px from the right edge and 12 px down, where the click must
                // hit the close area.
                b.hoverpos = new System.Drawing.Point(b.Width - 12, 12);
                Call(b, "OnClick", EventArgs.Empty);
                b.showCloseButton = false;
                Call(b, "OnClick", EventArgs.Empty);
                // Expected 1 and 1: the first click, with the close button shown, counts only as a
                // close; the second, with it hidden, only as a plain click.
                return new[] { closed, clicked };
            });
            Assert.Equal(new[] { 1, 1 }, counts);
        }

        [Fact]
        public void AppSettingsClearingTheLastActivatorRemovesIt()
        {
            var clock = App(clockUrl);
            OnMain(() =>
            {
                clock.activatorObjects.Add(new AppActivator { activator = "Hans" });
                clock.activatorObjects.Add(new AppActivator { activator = "Bob" });
                AppSettingsWindow.ShowSettings(clock);
            });
            var window = OnMain(() => Application.OpenForms.OfType<AppSettingsWindow>().Single());
            var grid = Get<DataGridView>(Get<ActivatorList2>(window, "activatorList"), "grid");
            try
            {
                // Emptying the last activator's cell must remove it: Hans added before Bob stays
                // last, and the grid keeps one row more than the remaining activators.
                OnMain(() => grid.Rows[clock.activatorObjects.Count - 1].Cells[0].Value = "");
                Assert.Equal("Hans", clock.activatorObjects.Last().activator);
                Assert.Equal(clock.activatorObjects.Count + 1, OnMain(() => grid.Rows.Count));
            }
            finally
            {
                OnMain(() => window.Close());
            }
        }

        [Fact]
        public void NewsWindowShowsTheServersNewsAndEachMessage()
        {
            Alt1Commands.ProcessUrl("alt1:shownews", CommandSource.Unkown);
            Assert.True(WaitFor(() => NewsWindow.currentWindow?.webview.Title == "News"));
            Assert.Equal(Constants.messageUrl, NewsWindow.currentWindow.webview.Address);
            // DownloadMessages returns a task that is waited for here, off the main thread, so the
            // messages are in before one is looked up.
            OnMain(() => MessageCentre.DownloadMessages(true)).Wait();
            // Single throws unless exactly one downloaded message has id 2.
            OnMain(() => NewsWindow.Create(NewsWindow.messages.Single(m => m.raw.id == 2)));
            Assert.True(WaitFor(() => NewsWindow.currentWindow.webview.Title == "New app: Notes"));
        }
    }
}
