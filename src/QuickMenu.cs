using Velrorel.Alt1.customControls;
using Velrorel.Alt1.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Velrorel.Alt1.Wpf;
using Velrorel.Alt1.menus;

namespace Velrorel.Alt1
{
    public partial class QuickMenu : Form
    {
        SizeF cScale = new SizeF(1, 1);
        Color transColor = Color.FromArgb(113, 51, 231);

        List<QuickMenuPanel> foldersOpen = new List<QuickMenuPanel>();

        bool activeAppsShown = false;
        bool inverted = false;

        /// <summary>
        /// Used if some open box should no be auto closed when another is opened
        /// </summary>
        bool buildingsub = false;
        RsInstance targetRs;

        public QuickMenu(RsInstance inst)
        {
            InitializeComponent();
            targetRs = inst;
            appListPanel.parentwnd = this;

            exitButton.Click += (s, e) => Program.ExitMain(false);
            settingsButton.Click += (s, e) => {
                SettingsWindow.ShowSettings();
                this.Close();
            };
            captureButton.Click += (s, e) => {
                HotkeyActivator.UploadSelectArea(200);
                this.Close();
            };
            uploadedImgsButton.Click += (s, e) => {
                new UploadedImgList().Show();
                this.Close();
            };

            browserButton.Click += (s, e) => {
                NisBrowser.OpenBrowser(Constants.homepage);
                this.Close();
            };

            FormClosed += QuickMenu_FormClosed;

            this.Shown += (s, e) => this.Activate();

            Deactivate += FocusChanged;

            var pos = Cursor.Position;
            var screen = Screen.AllScreens.FirstOrDefault(scr => scr.Bounds.Contains(pos));
            if (screen != null)
            {
                if (screen.Bounds.Height / 2 > pos.Y - screen.Bounds.Y)
                {
                    VerticalInvert();
                }
            }

            appListPanel.folder = Config.current.rootfolder;
            foldersOpen.Add(appListPanel);
            DrawAppList(appListPanel);
            this.Height = Math.Max(Height, appListPanel.Height);

            DrawExtraBox();

            MessageCentre.DownloadMessages(false).ContinueWith((t) =>
            {
                if (t.Result != 0)
                {
                    this.BeginInvoke((Action)DrawExtraBox);
                }
            });

            var rect = new Rectangle(pos.X - Width / 2, pos.Y - Height / 2, Width, Height);
            rect.Inflate(5, 5);
            rect = Lib.MoveInScreen(rect);
            rect.Inflate(-5, -5);
            Bounds = Lib.MoveInScreen(rect);

            AppConfig.TryInitAll();
        }

        private void QuickMenu_FormClosed(object sender, FormClosedEventArgs e)
        {
            for (int i = foldersOpen.Count - 1; i >= 0; i--)
            {
                var wnd = foldersOpen[i].parentwnd;
                if (wnd != null && wnd != this)
                {
                    wnd.Close();
                    foldersOpen.RemoveAt(i);
                }
            }
        }

        void FocusChanged(object sender, EventArgs e)
        {
            Lib.Delay(() =>
            {
                if (buildingsub) return;
                IntPtr newforeground = WinApiPlug.GetForegroundWindow();
                Output.Log("focus changed to " + WinApiPlug.GetWindowText(newforeground) + ", " + (buildingsub ? "ignored" : "not ignored"));
                for (int i = foldersOpen.Count - 1; i >= 0; i--)
                {
                    var wnd = foldersOpen[i].parentwnd;
                    if (wnd == null) return;
                    if (wnd.IsHandleCreated && newforeground != wnd.Handle)
                    {
                        wnd.Close();
                        foldersOpen.RemoveAt(i);
                        continue;
                    }
                    break;
                }
            }, 1, 1, false);
        }

        void VerticalInvert()
        {
            inverted = true;
            borderedPanel2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            borderedPanel2.Top = 8;
            descrPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            descrPanel.Top = borderedPanel2.Bottom + 6;
            extraPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            extraPanel.Top = borderedPanel2.Bottom + 6;
            borderedPanel2.gradientAngle = 270;
            extraPanel.gradientAngle = 270;
            descrPanel.gradientAngle = 270;
            appListPanel.gradientAngle = 270;
            appListPanel.gradientEnd = Color.FromArgb(220, 220, 220);
        }

        private void DrawExtraBox()
        {
            var buttons = new List<ListButton>();

            var messages = NewsWindow.messages;

            int messageCount = messages.Count();
            int showMessageCount = 0;
            foreach (var msg in messages)
            {
                if (msg.hidden) continue;
                if (showMessageCount >= 3) break;

                var msgButton = new AppListButton();
                if (!msg.read) msgButton.activeColor = Color.FromArgb(80, 255, 255, 0);
                msgButton.showCloseButton = true;
                msgButton.CloseClicked += (s) =>
                {
                    (s.Tag as NewsMessage).hidden = true;
                    DrawExtraBox();
                };
                msgButton.Click += (s, e) =>
                {
                    var apmsg = (NewsMessage)((Control)s).Tag;
                    menus.NewsWindow.Create(apmsg);
                    apmsg.read = true;
                    this.Close();
                };

                msgButton.appText = msg.raw.title;
                msgButton.icon = Resources.message2;
                msgButton.Tag = msg;
                buttons.Add(msgButton);

                showMessageCount++;
            }

            var nisWindows = Program.context.appWindows(targetRs);

            int nisWindowCount = nisWindows.Count();

            if (nisWindowCount != 0)
            {

                var restoreAllButton = new ListButton();
                var activeWindowsButton = new ListButton();

                var hiddenCount = nisWindows.Count((q) => q.windowHidden);
                if (hiddenCount > 0)
                {
                    restoreAllButton.appText = "Restore all (" + hiddenCount.ToString() + ")";
                    restoreAllButton.icon = Resources.restoreicon;
                    restoreAllButton.Click += (s, e) =>
                    {
                        foreach (var window in nisWindows)
                        {
                            window.SetVisibilityTS(true);
                            this.Close();
                        }
                    };
                }
                else
                {
                    restoreAllButton.appText = "Hide all";
                    restoreAllButton.icon = Resources.minimiseicon;
                    restoreAllButton.Click += (s, e) =>
                    {
                        foreach (var window in nisWindows)
                        {
                            window.SetVisibilityTS(false);
                            this.Close();
                        }
                    };
                }
                activeWindowsButton.appText = "Active windows (" + nisWindows.Count().ToString() + ")";

                activeWindowsButton.Click += (s, e) =>
                {
                    ShowAppList(Cursor.Position);
                };

                buttons.Add(activeWindowsButton);
                buttons.Add(restoreAllButton);
            }

            extraPanel.SuspendLayout();
            extraPanel.Controls.Clear();
            

            if (buttons.Count != 0)
            {
                extraPanel.Visible = true;
                activeAppsShown = true;

                int bY = 10;
                foreach (var button in buttons)
                {
                    button.Height = sizeY(24);
                    button.Width = sizeX(131);
                    button.Left = sizeX(32);
                    button.Top = sizeY(bY);
                    button.spaceImg = true;
                    extraPanel.Controls.Add(button);
                    bY += 24;
                }

                int newHeight = sizeY(bY + 10);
                if (!inverted) extraPanel.Top += extraPanel.Height - newHeight;
                extraPanel.Height = newHeight;
            }
            else
            {
                extraPanel.Visible = false;
                activeAppsShown = false;
            }

            extraPanel.ResumeLayout();
        }

        public void OpenFolder(BookmarkFolder basefolder, BookmarkFolder newfolder, Control sourcecontrol)
        {
            buildingsub = true;

            foreach (var cp in foldersOpen.ToArray())
            {
                if (!newfolder.GetPath().StartsWith(cp.folder.GetPath()))
                {
                    cp.parentwnd?.Close();
                    foldersOpen.Remove(cp);
                }
            }

            var pos = sourcecontrol.PointToScreen(Point.Empty);
            var submenu = new mainWindows.QuickMenuSub();
            submenu.appPanel.folder = newfolder;

            foldersOpen.Add(submenu.appPanel);
            DrawAppList(submenu.appPanel);
            submenu.appPanel.Top = 0;
            
            var rect = new Rectangle(pos.X - submenu.Width, pos.Y - sizeY(10), submenu.Width, submenu.appPanel.Height);
            rect.Inflate(5, 5);
            rect = Lib.MoveInScreen(rect);
            rect.Inflate(-5, -5);
            submenu.Bounds = Lib.MoveInScreen(rect);

            submenu.Show();
            submenu.Activate();
            submenu.Deactivate += FocusChanged;
            buildingsub = false;
        }

        void ShowAppList(Point pos)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (var window in Program.context.appWindows(targetRs))
            {
                Image icon = null;
                string text;
                if (window is NisBrowser bwnd)
                {
                    var app = bwnd.appConfig;
                    if (app == null)
                    {
                        text = "Browser - " + bwnd.webview.Title;
                        icon = Resources.browsericon.ToBitmap();
                    }
                    else
                    {
                        icon = ImageCache.Base64ToImage(app.icon);
                        text = app.appName;
                    }
                }
                else
                {
                    text = window.Text;
                    icon = Resources.icon.ToBitmap();
                }
                menu.Items.Add(new ToolStripMenuItem(text, icon, (s, e) =>
                {
                    window.SetVisibilityTS(true);
                }));
            }
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add(new ToolStripMenuItem("Hide all", Resources.minimiseicon, (s, e) => {
                foreach (var window in Program.context.appWindows(targetRs))
                {
                    window.SetVisibilityTS(false);
                }
                Close();
            }));
            menu.Items.Add(new ToolStripMenuItem("Show all", Resources.restoreicon, (s, e) => {
                foreach (var window in Program.context.appWindows(targetRs))
                {
                    window.SetVisibilityTS(true);
                }
                Close();
            }));
            menu.Items.Add(new ToolStripMenuItem("Close all", Resources.closeicon, (s, e) => {
                foreach (var window in Program.context.appWindows(targetRs))
                {
                    window.BeginInvoke((Action)(() =>
                    {
                        window.Close();
                    }));
                }
                Close();
            }));

            menu.Show(Cursor.Position);
        }

        private AppListButton createListButton(string name, Image icon)
        {
            return new AppListButton()
            {
                appText = name,
                icon = icon,
                Height = sizeY(24),
                Width = sizeX(176),
                Left = sizeX(12),
                spaceImg = true
            };
        }
        
        private void DrawAppList(QuickMenuPanel targetpanel)
        {
            targetpanel.SuspendLayout();
            List<NisBrowser> activeWindows = new List<NisBrowser>();
            foreach(var window in Program.context.appWindows(targetRs))
            {
                if(window.appConfig != null && window.appConfig.isApp)
                {
                    activeWindows.Add(window);
                }
            }

            int button_y = 10;

            if (inverted) DrawAppListFolders(targetpanel, ref button_y);

            foreach(var bookmark in targetpanel.folder.GetBookmarks())
            {
                var windows = activeWindows.Where((q) => q.appConfig == bookmark).ToList();
                for (int i = 0; i < windows.Count || i == 0; i++)
                {
                    NisBrowser window = windows.Count > i ? windows[i] : null;

                    var button = createListButton(bookmark.appName, ImageCache.Base64ToImage(bookmark.icon));
                    button.MouseClick += (s, e) =>
                    {
                        BookmarkClicked(bookmark, window, e.Button == MouseButtons.Right, targetRs ?? RsInstance.Default);
                        if (e.Button != MouseButtons.Right) this.Close();
                    };
                    button.MouseEnter += (s, e) =>
                    {
                        SetDescription(bookmark.appName, bookmark.description);
                    };
                    button.MouseLeave += (s, e) =>
                    {
                        ClearDescription();
                    };

                    if(window != null)
                    {
                        button.activeColor = Color.FromArgb(80, 147, 172, 198);

                        button.showCloseButton = true;
                        button.CloseClicked += (s) =>
                        {
                            window.BeginInvoke((Action)window.Close);
                            this.Close();
                        };
                    }

                    button.Top = sizeY(button_y);
                    button_y += 24;
                    targetpanel.Controls.Add(button);
                }
            }

            if (!inverted) DrawAppListFolders(targetpanel, ref button_y);

            int newHeight = sizeY(button_y + 10);
            targetpanel.Top += targetpanel.Height - newHeight;
            targetpanel.Height = newHeight;
            targetpanel.ResumeLayout();
        }

        private void DrawAppListFolders(QuickMenuPanel targetpanel, ref int y)
        {
            foreach (var folder in targetpanel.folder.GetChildren())
            {
                var button = createListButton(folder.name, Resources.foldericon);
                button.MouseClick += (s, e) =>
                {
                    OpenFolder(targetpanel.folder, folder, button);
                };
                button.Top = sizeY(y);
                y += 24;
                targetpanel.Controls.Add(button);
            }
        }

        private void FixPosition()
        {
        }

        public void CreateSubMenu()
        {
        }

        public static void BookmarkClicked(AppConfig bookmark, NisBrowser window, bool right, RsInstance inst)
        {
            if (right)
            {
                ContextMenuStrip menu = new ContextMenuStrip();
                if(window != null)
                {
                    menu.Items.Add("Show window", Resources.restoreicon, (s, e) =>
                    {
                        window.SetVisibilityTS(true);
                    });

                    menu.Items.Add("Hide window", Resources.minimiseicon, (s, e) =>
                    {
                        window.SetVisibilityTS(false);
                    });

                    menu.Items.Add("Close window", Resources.closeicon, (s, e) =>
                    {
                        window.BeginInvoke((Action)window.Close);
                    });
                    menu.Items.Add(new ToolStripSeparator());
                }
                menu.Items.Add("Open " + bookmark.appName, ImageCache.Base64ToImage(bookmark.icon), (s, e) =>
                {
                    Lib.Forget(NisBrowser.OpenApp(bookmark, inst));
                });
                menu.Items.Add("Settings", Resources.settingsCog, (s, e) =>
                {
                    AppSettingsWindow.ShowSettings(bookmark);
                });
                bool pinned = bookmark.toolbarPinned;
                menu.Items.Add(pinned ? "Unpin from toolbar" : "Pin to toolbar", Resources.pushpin, (s, e) =>
                {
                    bookmark.toolbarPinned = !pinned;
#if WPF
                    Alt1Toolbar.UpdateApplist();
#endif
                });
                menu.Show(Cursor.Position);
            }
            else
            {
                if (window != null)
                {
                    window.SetVisibilityTS(true);
                    return;
                }

                Lib.Forget(NisBrowser.OpenApp(bookmark, new AppOpeningInfo(AppOpenMethod.systray), inst));
            }
        }

        public void SetDescription(string title, string descr)
        {
            appNameLabel.Text = title;
            appDescrLabel.Text = descr;
            if (activeAppsShown)
            {
                extraPanel.Visible = false;
            }
            descrPanel.Visible = true;
        }

        public void ClearDescription()
        {
            descrPanel.Visible = false;
            if (activeAppsShown)
            {
                extraPanel.Visible = true;
            }
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified) {
            cScale = new SizeF(cScale.Width * factor.Width, cScale.Height * factor.Height);
            base.ScaleControl(factor, specified);
        }

        int sizeX(int size) { return (int)Math.Round(size * cScale.Width); }
        int sizeY(int size) { return (int)Math.Round(size * cScale.Height); }
    }
}
