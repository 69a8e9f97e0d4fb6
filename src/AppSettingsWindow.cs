/*
 * The settings of one installed app or bookmark: its name, the url of a bookmark, the address bar
 * and pinning, and for apps the permissions of the app's host and its activators (phrases read
 * from the game that open the app). Each app has at most one such window, on the main thread.
 * A change is saved at once and passed on to the open windows through NisBrowser.FixPinned;
 * activators are edited in place and saved when the window closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Velrorel.Alt1.customControls;

namespace Velrorel.Alt1
{
    public class AppSettingsWindow : Form
    {
        /// <summary>
        /// Holds at most one window per app, found by reference to the AppConfig. It is read and
        /// changed only on the main thread, and a window leaves it when it closes.
        /// </summary>
        static List<AppSettingsWindow> openWindows = new List<AppSettingsWindow>();

        AppConfig app;
        /// <summary>
        /// This is true while DrawSettings writes the controls, so the CheckedChanged events that
        /// those writes raise do not run Apply and write the values straight back.
        /// </summary>
        bool drawing;

        private Label nameLabel;
        private TextBox nameBox;
        private Label urlLabel;
        private TextBox urlBox;
        private CheckBox addressCheckbox;
        private CheckBox pinnedCheckbox;
        private GroupBox permissionsGroup;
        private CheckBox gamestateCheckbox;
        private CheckBox pixelCheckbox;
        private CheckBox overlayCheckbox;
        private GroupBox activatorsGroup;
        private ActivatorList2 activatorList;
        private Button closeButton;

        AppSettingsWindow(AppConfig app)
        {
            InitializeComponent();
            this.app = app;
            DrawSettings();

            // Text boxes apply when they lose focus and pass validation, not on each keystroke;
            // check boxes apply on every change.
            nameBox.Validated += Apply;
            urlBox.Validated += Apply;
            addressCheckbox.CheckedChanged += Apply;
            pinnedCheckbox.CheckedChanged += Apply;
            gamestateCheckbox.CheckedChanged += Apply;
            pixelCheckbox.CheckedChanged += Apply;
            overlayCheckbox.CheckedChanged += Apply;
            closeButton.Click += (s, e) => Close();
            FormClosed += (s, e) =>
            {
                openWindows.Remove(this);
                // Saves the config again so that activator edits made in the list, which only
                // change the app's own objects, are written when the window closes.
                Config.current.Invalidate();
            };
        }

        /// <summary>
        /// Opens the settings of the app, or brings its open settings window forward. A plain
        /// browser window has no app (null) and no settings.
        /// </summary>
        public static void ShowSettings(AppConfig app)
        {
            if (app == null)
            {
                return;
            }
            // Calls from other threads post themselves to the main thread with the same app, so
            // openWindows is only ever touched there.
            if (Program.mainThread.ManagedThreadId != Thread.CurrentThread.ManagedThreadId)
            {
                Program.dispatcher.BeginInvoke(new Action<AppConfig>(ShowSettings), app);
                return;
            }
            var wnd = openWindows.Find(w => w.app == app);
            if (wnd == null)
            {
                wnd = new AppSettingsWindow(app);
                openWindows.Add(wnd);
                wnd.Show();
            }
            else
            {
                wnd.Activate();
            }
        }

        public static void DrawSettings(AppConfig app)
        {
            // Iterates a copy, and BeginInvoke redraws on the window's own thread, so this may be
            // called from any thread.
            foreach (var wnd in openWindows.ToList().Where(w => w.app == app))
            {
                wnd.BeginInvoke(new MethodInvoker(wnd.DrawSettings));
            }
        }

        public static void DrawAllWindows()
        {
            foreach (var wnd in openWindows.ToList())
            {
                wnd.BeginInvoke(new MethodInvoker(wnd.DrawSettings));
            }
        }

        void DrawSettings()
        {
            drawing = true;
            Text = app.appName + " - settings";
            nameBox.Text = app.appName;
            urlBox.Text = app.bookmarkUrl;
            // An app is known by its config url, so only a bookmark's url can be edited.
            urlBox.ReadOnly = app.isApp;
            addressCheckbox.Checked = app.showAddress;
            pinnedCheckbox.Checked = app.pinned;
            permissionsGroup.Enabled = app.isApp;
            activatorsGroup.Enabled = app.isApp;
            if (app.isApp)
            {
                var host = app.GetHostConfig();
                gamestateCheckbox.Checked = host.gamestate;
                pixelCheckbox.Checked = host.pixel;
                overlayCheckbox.Checked = host.tooltip;
                activatorList.activators = app.activatorObjects;
            }
            drawing = false;
        }

        /// <summary>
        /// Takes every setting from the controls; a bookmark url that is not valid is not taken.
        /// </summary>
        void Apply(object sender, EventArgs e)
        {
            if (drawing)
            {
                return;
            }
            app.appName = nameBox.Text;
            // An invalid url keeps the old bookmarkUrl, while the box still shows the typed text
            // until the next redraw.
            if (!app.isApp && Lib.ValidateConfigUrl(urlBox.Text))
            {
                app.bookmarkUrl = urlBox.Text;
            }
            app.showAddress = addressCheckbox.Checked;
            app.pinned = pinnedCheckbox.Checked;
            if (app.isApp)
            {
                // Permissions belong to the host, so this changes them for every app of that host.
                // The event then tells that host's pages that they changed.
                var host = app.GetHostConfig();
                host.gamestate = gamestateCheckbox.Checked;
                host.pixel = pixelCheckbox.Checked;
                host.tooltip = overlayCheckbox.Checked;
                JsEventForwarder.DoEvent(new JsEventPermissionChanged(), app.getHost);
            }
            Config.current.Invalidate();
            Program.context.DrawBookmarks();
            // Pinning and the address bar are passed on to the app's open windows, which do not
            // read the config again by themselves.
            NisBrowser.FixPinned(app);
            foreach (var w in Program.context.appWindows(app)) w.SetAddressBar();
        }

        private void InitializeComponent()
        {
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameBox = new System.Windows.Forms.TextBox();
            this.urlLabel = new System.Windows.Forms.Label();
            this.urlBox = new System.Windows.Forms.TextBox();
            this.addressCheckbox = new System.Windows.Forms.CheckBox();
            this.pinnedCheckbox = new System.Windows.Forms.CheckBox();
            this.permissionsGroup = new System.Windows.Forms.GroupBox();
            this.gamestateCheckbox = new System.Windows.Forms.CheckBox();
            this.pixelCheckbox = new System.Windows.Forms.CheckBox();
            this.overlayCheckbox = new System.Windows.Forms.CheckBox();
            this.activatorsGroup = new System.Windows.Forms.GroupBox();
            this.activatorList = new Velrorel.Alt1.customControls.ActivatorList2();
            this.closeButton = new System.Windows.Forms.Button();
            this.permissionsGroup.SuspendLayout();
            this.activatorsGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(12, 15);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Text = "Name";
            // 
            // nameBox
            // 
            this.nameBox.Location = new System.Drawing.Point(60, 12);
            this.nameBox.Name = "nameBox";
            this.nameBox.Size = new System.Drawing.Size(280, 20);
            this.nameBox.TabIndex = 0;
            // 
            // urlLabel
            // 
            this.urlLabel.AutoSize = true;
            this.urlLabel.Location = new System.Drawing.Point(12, 41);
            this.urlLabel.Name = "urlLabel";
            this.urlLabel.Text = "Url";
            // 
            // urlBox
            // 
            this.urlBox.Location = new System.Drawing.Point(60, 38);
            this.urlBox.Name = "urlBox";
            this.urlBox.Size = new System.Drawing.Size(280, 20);
            this.urlBox.TabIndex = 1;
            // 
            // addressCheckbox
            // 
            this.addressCheckbox.AutoSize = true;
            this.addressCheckbox.Location = new System.Drawing.Point(15, 66);
            this.addressCheckbox.Name = "addressCheckbox";
            this.addressCheckbox.TabIndex = 2;
            this.addressCheckbox.Text = "Show address bar";
            // 
            // pinnedCheckbox
            // 
            this.pinnedCheckbox.AutoSize = true;
            this.pinnedCheckbox.Location = new System.Drawing.Point(180, 66);
            this.pinnedCheckbox.Name = "pinnedCheckbox";
            this.pinnedCheckbox.TabIndex = 3;
            this.pinnedCheckbox.Text = "Pin to RS";
            // 
            // permissionsGroup
            // 
            this.permissionsGroup.Controls.Add(this.gamestateCheckbox);
            this.permissionsGroup.Controls.Add(this.pixelCheckbox);
            this.permissionsGroup.Controls.Add(this.overlayCheckbox);
            this.permissionsGroup.Location = new System.Drawing.Point(12, 92);
            this.permissionsGroup.Name = "permissionsGroup";
            this.permissionsGroup.Size = new System.Drawing.Size(328, 68);
            this.permissionsGroup.TabIndex = 4;
            this.permissionsGroup.Text = "Permissions";
            // 
            // gamestateCheckbox
            // 
            this.gamestateCheckbox.AutoSize = true;
            this.gamestateCheckbox.Location = new System.Drawing.Point(10, 19);
            this.gamestateCheckbox.Name = "gamestateCheckbox";
            this.gamestateCheckbox.TabIndex = 0;
            this.gamestateCheckbox.Text = "Read game state";
            // 
            // pixelCheckbox
            // 
            this.pixelCheckbox.AutoSize = true;
            this.pixelCheckbox.Location = new System.Drawing.Point(10, 42);
            this.pixelCheckbox.Name = "pixelCheckbox";
            this.pixelCheckbox.TabIndex = 1;
            this.pixelCheckbox.Text = "Read pixels";
            // 
            // overlayCheckbox
            // 
            this.overlayCheckbox.AutoSize = true;
            this.overlayCheckbox.Location = new System.Drawing.Point(168, 19);
            this.overlayCheckbox.Name = "overlayCheckbox";
            this.overlayCheckbox.TabIndex = 2;
            this.overlayCheckbox.Text = "Show overlays";
            // 
            // activatorsGroup
            // 
            this.activatorsGroup.Controls.Add(this.activatorList);
            this.activatorsGroup.Location = new System.Drawing.Point(12, 166);
            this.activatorsGroup.Name = "activatorsGroup";
            this.activatorsGroup.Size = new System.Drawing.Size(328, 140);
            this.activatorsGroup.TabIndex = 5;
            this.activatorsGroup.Text = "Activators";
            // 
            // activatorList
            // 
            this.activatorList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activatorList.Name = "activatorList";
            this.activatorList.TabIndex = 0;
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(265, 314);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 6;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // AppSettingsWindow
            // 
            this.ClientSize = new System.Drawing.Size(352, 349);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.nameBox);
            this.Controls.Add(this.urlLabel);
            this.Controls.Add(this.urlBox);
            this.Controls.Add(this.addressCheckbox);
            this.Controls.Add(this.pinnedCheckbox);
            this.Controls.Add(this.permissionsGroup);
            this.Controls.Add(this.activatorsGroup);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = global::Velrorel.Alt1.Properties.Resources.icon;
            this.MaximizeBox = false;
            this.Name = "AppSettingsWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.permissionsGroup.ResumeLayout(false);
            this.permissionsGroup.PerformLayout();
            this.activatorsGroup.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
