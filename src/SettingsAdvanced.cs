using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
    public class SettingsAdvanced:Form
    {
        public static SettingsAdvanced currentWindow= null;
        public static void ShowWindow()
        {
            if (currentWindow == null)
            {
                currentWindow = new SettingsAdvanced();
            }
            else
            {
                currentWindow.BeginInvoke((Action)(() => { currentWindow.Activate(); }));
            }
        }


        public SettingsAdvanced()
        {
            InitializeComponent();

            this.FormClosing += (s, e) =>
            {
                currentWindow = null;
                Config.current.Invalidate();
            };

            debugdrawCheckbox.Click += (s, e) =>
            {
                Config.current.debugDraw = debugdrawCheckbox.Checked;
            };
            debugNotepadCheckbox.Click += (s, e) =>
            {
                Config.current.debugPinNotepad = debugNotepadCheckbox.Checked;
                RsInstance.ScanWindowsForRs();
            };

            puushCheckbox.Click += (s, e) =>
            {
                Config.current.openPuush = puushCheckbox.Checked;
            };

            fpscounterCheckbox.Click += (s, e) =>
            {
                Config.current.showFps = fpscounterCheckbox.Checked;
#if WPF
                Wpf.Alt1Toolbar.FixFpsTimerTS();
#endif
				RsInstance.FixFpsCaps();
			};
            pingdisplayCheckbox.Click += (s, e) =>
            {
                Config.current.showPing = pingdisplayCheckbox.Checked;
                RsPing.FixTimers();
#if WPF
                Wpf.Alt1Toolbar.FixFpsTimerTS();
#endif
            };
            worldDisplayCheckbox.Click += (s, e) =>
            {
                Config.current.showWorld = worldDisplayCheckbox.Checked;
                RsPing.FixTimers();
#if WPF
                Wpf.Alt1Toolbar.FixFpsTimerTS();
#endif
            };

            cpuAvxCheckbox.Click += (s, e) =>
            {
                Config.current.disableCpuVectorAccelleration = cpuAvxCheckbox.Checked;

            };

            adminwarnCheckbox.Click += (s, e) =>
            {
                Config.current.dontWarnIfRsIsAdmin = adminwarnCheckbox.Checked;

            };

            drawAll();


            fpsCapCheckbox.Click += this.ChangeFpsCaps;
            fpsActive.ValueChanged += this.ChangeFpsCaps;
            fpsInactive.ValueChanged += this.ChangeFpsCaps;

            fpsActive.KeyDown += fpsKeydown;
            fpsInactive.KeyDown += fpsKeydown;

            resetButton.Click += (sender,e) =>
            {

                Config.ResetConfig();
                drawAll();
                SettingsWindow.currentWindow?.BrowseFolder(Config.current.rootfolder);
                SettingsWindow.currentWindow?.DrawAll();
            };


            Show();

        }
        public void fpsKeydown(object s, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }


        public void ChangeFpsCaps(object s, object e)
        {
            fpsActive.Enabled = fpsCapCheckbox.Checked;
            fpsInactive.Enabled = fpsCapCheckbox.Checked;
            Config.current.enableFpsCap = fpsCapCheckbox.Checked;
            Config.current.fpsCapActive = (int)fpsActive.Value;
            Config.current.fpsCapInactive = (int)fpsInactive.Value;
            RsInstance.FixFpsCaps();
            Config.current.Invalidate();


        }


        public void drawAll()
        {
            debugdrawCheckbox.Checked = Config.current.debugDraw;
            debugNotepadCheckbox.Checked = Config.current.debugPinNotepad;
            puushCheckbox.Checked = Config.current.openPuush;
            fpscounterCheckbox.Checked = Config.current.showFps;
            pingdisplayCheckbox.Checked = Config.current.showPing;
            worldDisplayCheckbox.Checked = Config.current.showWorld;
            cpuAvxCheckbox.Checked = Config.current.disableCpuVectorAccelleration;
            adminwarnCheckbox.Checked = Config.current.dontWarnIfRsIsAdmin;


            fpsCapCheckbox.Checked = Config.current.enableFpsCap;
            fpsActive.Enabled = Config.current.enableFpsCap;
            fpsInactive.Enabled = Config.current.enableFpsCap;
            fpsActive.Value = Config.current.fpsCapActive;
            fpsInactive.Value = Config.current.fpsCapInactive;


        }
              
        #region UI

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox debugdrawCheckbox;
        private HelpIcon helpIcon2;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button resetButton;
        private System.Windows.Forms.CheckBox puushCheckbox;
        private HelpIcon helpIcon5;
        private System.Windows.Forms.CheckBox fpsCapCheckbox;
        private System.Windows.Forms.NumericUpDown fpsActive;
        private System.Windows.Forms.NumericUpDown fpsInactive;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private HelpIcon helpIcon6;
        private System.Windows.Forms.CheckBox debugNotepadCheckbox;
        private HelpIcon helpIcon7;
        private System.Windows.Forms.CheckBox fpscounterCheckbox;
        private HelpIcon helpIcon1;
        private System.Windows.Forms.CheckBox pingdisplayCheckbox;
        private HelpIcon helpIcon3;
        private System.Windows.Forms.CheckBox worldDisplayCheckbox;
        private HelpIcon helpIcon4;
        private System.Windows.Forms.CheckBox cpuAvxCheckbox;
        private HelpIcon helpIcon9;
        private System.Windows.Forms.CheckBox adminwarnCheckbox;
        private HelpIcon helpIcon8;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsAdvanced));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.helpIcon7 = new Velrorel.Alt1.HelpIcon();
            this.helpIcon6 = new Velrorel.Alt1.HelpIcon();
            this.helpIcon5 = new Velrorel.Alt1.HelpIcon();
            this.helpIcon2 = new Velrorel.Alt1.HelpIcon();
            this.helpIcon1 = new Velrorel.Alt1.HelpIcon();
            this.helpIcon3 = new Velrorel.Alt1.HelpIcon();
            this.helpIcon4 = new Velrorel.Alt1.HelpIcon();
            this.helpIcon9 = new Velrorel.Alt1.HelpIcon();
            this.helpIcon8 = new Velrorel.Alt1.HelpIcon();
            this.label1 = new System.Windows.Forms.Label();
            this.debugdrawCheckbox = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.resetButton = new System.Windows.Forms.Button();
            this.puushCheckbox = new System.Windows.Forms.CheckBox();
            this.fpsCapCheckbox = new System.Windows.Forms.CheckBox();
            this.fpsActive = new System.Windows.Forms.NumericUpDown();
            this.fpsInactive = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.debugNotepadCheckbox = new System.Windows.Forms.CheckBox();
            this.fpscounterCheckbox = new System.Windows.Forms.CheckBox();
            this.pingdisplayCheckbox = new System.Windows.Forms.CheckBox();
            this.worldDisplayCheckbox = new System.Windows.Forms.CheckBox();
            this.cpuAvxCheckbox = new System.Windows.Forms.CheckBox();
            this.adminwarnCheckbox = new System.Windows.Forms.CheckBox();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fpsActive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpsInactive)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 32000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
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
            this.helpIcon7.Location = new System.Drawing.Point(271, 83);
            this.helpIcon7.Name = "helpIcon7";
            this.helpIcon7.Size = new System.Drawing.Size(16, 16);
            this.helpIcon7.TabIndex = 34;
            this.toolTip1.SetToolTip(this.helpIcon7, "This option is for debugging and makes Alt1 pin to\r\nnotepad instead of runescape.\r" +
        "\n");
            // 
            // helpIcon6
            // 
            this.helpIcon6.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.helpIcon6.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon6.BackgroundImage")));
            this.helpIcon6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon6.hoverText = null;
            this.helpIcon6.hoverTitle = null;
            this.helpIcon6.hoverWidth = 200;
            this.helpIcon6.Location = new System.Drawing.Point(271, 265);
            this.helpIcon6.Name = "helpIcon6";
            this.helpIcon6.Size = new System.Drawing.Size(16, 16);
            this.helpIcon6.TabIndex = 32;
            this.toolTip1.SetToolTip(this.helpIcon6, "Limit Runescape\'s framerate.\r\nYou can use this to prevent your computer from over" +
        "heating or\r\nto be able to play other games at the same time without lag.");
            // 
            // helpIcon5
            // 
            this.helpIcon5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpIcon5.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon5.BackgroundImage")));
            this.helpIcon5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon5.hoverText = null;
            this.helpIcon5.hoverTitle = null;
            this.helpIcon5.hoverWidth = 200;
            this.helpIcon5.Location = new System.Drawing.Point(271, 106);
            this.helpIcon5.Name = "helpIcon5";
            this.helpIcon5.Size = new System.Drawing.Size(16, 16);
            this.helpIcon5.TabIndex = 26;
            this.toolTip1.SetToolTip(this.helpIcon5, resources.GetString("helpIcon5.ToolTip"));
            // 
            // helpIcon2
            // 
            this.helpIcon2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpIcon2.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon2.BackgroundImage")));
            this.helpIcon2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon2.hoverText = "";
            this.helpIcon2.hoverTitle = null;
            this.helpIcon2.hoverWidth = 200;
            this.helpIcon2.Location = new System.Drawing.Point(271, 60);
            this.helpIcon2.Name = "helpIcon2";
            this.helpIcon2.Size = new System.Drawing.Size(16, 16);
            this.helpIcon2.TabIndex = 4;
            this.toolTip1.SetToolTip(this.helpIcon2, "This setting will draw an overlay on the screen whenever alt1 reads the screen, "+
        "among other data.");
            // 
            // helpIcon1
            // 
            this.helpIcon1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.helpIcon1.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon1.BackgroundImage")));
            this.helpIcon1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon1.hoverText = null;
            this.helpIcon1.hoverTitle = null;
            this.helpIcon1.hoverWidth = 200;
            this.helpIcon1.Location = new System.Drawing.Point(271, 242);
            this.helpIcon1.Name = "helpIcon1";
            this.helpIcon1.Size = new System.Drawing.Size(16, 16);
            this.helpIcon1.TabIndex = 36;
            this.toolTip1.SetToolTip(this.helpIcon1, "Displays the current fps on the toolbar on the\r\nRunescape client");
            // 
            // helpIcon3
            // 
            this.helpIcon3.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.helpIcon3.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon3.BackgroundImage")));
            this.helpIcon3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon3.hoverText = null;
            this.helpIcon3.hoverTitle = null;
            this.helpIcon3.hoverWidth = 200;
            this.helpIcon3.Location = new System.Drawing.Point(271, 195);
            this.helpIcon3.Name = "helpIcon3";
            this.helpIcon3.Size = new System.Drawing.Size(16, 16);
            this.helpIcon3.TabIndex = 38;
            this.toolTip1.SetToolTip(this.helpIcon3, "Shows your current ping on the toolbar. The ping\r\nupdates very slowly to prevent" +
        " overloading jagex\'\r\nservers.");
            // 
            // helpIcon4
            // 
            this.helpIcon4.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.helpIcon4.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon4.BackgroundImage")));
            this.helpIcon4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon4.hoverText = null;
            this.helpIcon4.hoverTitle = null;
            this.helpIcon4.hoverWidth = 200;
            this.helpIcon4.Location = new System.Drawing.Point(271, 218);
            this.helpIcon4.Name = "helpIcon4";
            this.helpIcon4.Size = new System.Drawing.Size(16, 16);
            this.helpIcon4.TabIndex = 40;
            this.toolTip1.SetToolTip(this.helpIcon4, "Shows your current world on the toolbar.");
            // 
            // helpIcon9
            // 
            this.helpIcon9.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon9.BackgroundImage")));
            this.helpIcon9.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon9.hoverText = null;
            this.helpIcon9.hoverTitle = null;
            this.helpIcon9.hoverWidth = 200;
            this.helpIcon9.Location = new System.Drawing.Point(271, 129);
            this.helpIcon9.Name = "helpIcon9";
            this.helpIcon9.Size = new System.Drawing.Size(16, 16);
            this.helpIcon9.TabIndex = 44;
            this.toolTip1.SetToolTip(this.helpIcon9, "This turns off SSE/AVX accelerated image detection.");
            // 
            // helpIcon8
            // 
            this.helpIcon8.BackColor = System.Drawing.Color.Transparent;
            this.helpIcon8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpIcon8.BackgroundImage")));
            this.helpIcon8.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.helpIcon8.hoverText = null;
            this.helpIcon8.hoverTitle = null;
            this.helpIcon8.hoverWidth = 200;
            this.helpIcon8.Location = new System.Drawing.Point(271, 152);
            this.helpIcon8.Name = "helpIcon8";
            this.helpIcon8.Size = new System.Drawing.Size(16, 16);
            this.helpIcon8.TabIndex = 45;
            this.toolTip1.SetToolTip(this.helpIcon8, "Don\'t warn when rs is running as admin but Alt1 is not.\r\nOnly enable this checkb" +
        "ox when this warning is misbehaving.");
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(274, 30);
            this.label1.TabIndex = 1;
            this.label1.Text = "These settings will fix certain special cases. Be careful with the changes you m" +
    "ake.";
            // 
            // debugdrawCheckbox
            // 
            this.debugdrawCheckbox.AutoSize = true;
            this.debugdrawCheckbox.Location = new System.Drawing.Point(12, 60);
            this.debugdrawCheckbox.Name = "debugdrawCheckbox";
            this.debugdrawCheckbox.Size = new System.Drawing.Size(247, 17);
            this.debugdrawCheckbox.TabIndex = 1;
            this.debugdrawCheckbox.Text = "Draw pixel detection debug data on the screen";
            this.debugdrawCheckbox.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.groupBox5.Controls.Add(this.label2);
            this.groupBox5.Controls.Add(this.resetButton);
            this.groupBox5.Location = new System.Drawing.Point(16, 344);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(257, 77);
            this.groupBox5.TabIndex = 20;
            this.groupBox5.TabStop = false;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(6, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(245, 30);
            this.label2.TabIndex = 1;
            this.label2.Text = "Reset all settings. This will not reset browser cache, so data saved by apps will" +
    " be preserved.";
            // 
            // resetButton
            // 
            this.resetButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.resetButton.Location = new System.Drawing.Point(65, 48);
            this.resetButton.Name = "resetButton";
            this.resetButton.Size = new System.Drawing.Size(118, 23);
            this.resetButton.TabIndex = 50;
            this.resetButton.Text = "Reset everything";
            this.resetButton.UseVisualStyleBackColor = true;
            // 
            // puushCheckbox
            // 
            this.puushCheckbox.AutoSize = true;
            this.puushCheckbox.Location = new System.Drawing.Point(12, 106);
            this.puushCheckbox.Name = "puushCheckbox";
            this.puushCheckbox.Size = new System.Drawing.Size(208, 17);
            this.puushCheckbox.TabIndex = 3;
            this.puushCheckbox.Text = "Open puu.sh links when pressing alt+1";
            this.puushCheckbox.UseVisualStyleBackColor = true;
            // 
            // fpsCapCheckbox
            // 
            this.fpsCapCheckbox.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.fpsCapCheckbox.AutoSize = true;
            this.fpsCapCheckbox.Location = new System.Drawing.Point(12, 265);
            this.fpsCapCheckbox.Name = "fpsCapCheckbox";
            this.fpsCapCheckbox.Size = new System.Drawing.Size(123, 17);
            this.fpsCapCheckbox.TabIndex = 30;
            this.fpsCapCheckbox.Text = "Enable FPS capping";
            this.fpsCapCheckbox.UseVisualStyleBackColor = true;
            // 
            // fpsActive
            // 
            this.fpsActive.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.fpsActive.Location = new System.Drawing.Point(210, 287);
            this.fpsActive.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.fpsActive.Name = "fpsActive";
            this.fpsActive.Size = new System.Drawing.Size(57, 20);
            this.fpsActive.TabIndex = 31;
            // 
            // fpsInactive
            // 
            this.fpsInactive.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.fpsInactive.Location = new System.Drawing.Point(210, 309);
            this.fpsInactive.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.fpsInactive.Name = "fpsInactive";
            this.fpsInactive.Size = new System.Drawing.Size(57, 20);
            this.fpsInactive.TabIndex = 32;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(37, 289);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(135, 13);
            this.label3.TabIndex = 30;
            this.label3.Text = "Max fps when rs is focused";
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(37, 311);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(132, 13);
            this.label4.TabIndex = 31;
            this.label4.Text = "Max fps when not focused";
            // 
            // debugNotepadCheckbox
            // 
            this.debugNotepadCheckbox.AutoSize = true;
            this.debugNotepadCheckbox.Location = new System.Drawing.Point(12, 83);
            this.debugNotepadCheckbox.Name = "debugNotepadCheckbox";
            this.debugNotepadCheckbox.Size = new System.Drawing.Size(236, 17);
            this.debugNotepadCheckbox.TabIndex = 2;
            this.debugNotepadCheckbox.Text = "Treat notepad as an RS client for debugging";
            this.debugNotepadCheckbox.UseVisualStyleBackColor = true;
            // 
            // fpscounterCheckbox
            // 
            this.fpscounterCheckbox.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.fpscounterCheckbox.AutoSize = true;
            this.fpscounterCheckbox.Location = new System.Drawing.Point(12, 242);
            this.fpscounterCheckbox.Name = "fpscounterCheckbox";
            this.fpscounterCheckbox.Size = new System.Drawing.Size(159, 17);
            this.fpscounterCheckbox.TabIndex = 22;
            this.fpscounterCheckbox.Text = "Show fps counter on toolbar";
            this.fpscounterCheckbox.UseVisualStyleBackColor = true;
            // 
            // pingdisplayCheckbox
            // 
            this.pingdisplayCheckbox.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.pingdisplayCheckbox.AutoSize = true;
            this.pingdisplayCheckbox.Location = new System.Drawing.Point(12, 195);
            this.pingdisplayCheckbox.Name = "pingdisplayCheckbox";
            this.pingdisplayCheckbox.Size = new System.Drawing.Size(194, 17);
            this.pingdisplayCheckbox.TabIndex = 20;
            this.pingdisplayCheckbox.Text = "Show ping on toolbar (experimental)";
            this.pingdisplayCheckbox.UseVisualStyleBackColor = true;
            // 
            // worldDisplayCheckbox
            // 
            this.worldDisplayCheckbox.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.worldDisplayCheckbox.AutoSize = true;
            this.worldDisplayCheckbox.Location = new System.Drawing.Point(12, 218);
            this.worldDisplayCheckbox.Name = "worldDisplayCheckbox";
            this.worldDisplayCheckbox.Size = new System.Drawing.Size(235, 17);
            this.worldDisplayCheckbox.TabIndex = 21;
            this.worldDisplayCheckbox.Text = "Show current world on toolbar (experimental)";
            this.worldDisplayCheckbox.UseVisualStyleBackColor = true;
            // 
            // cpuAvxCheckbox
            // 
            this.cpuAvxCheckbox.AutoSize = true;
            this.cpuAvxCheckbox.Location = new System.Drawing.Point(12, 129);
            this.cpuAvxCheckbox.Name = "cpuAvxCheckbox";
            this.cpuAvxCheckbox.Size = new System.Drawing.Size(193, 17);
            this.cpuAvxCheckbox.TabIndex = 43;
            this.cpuAvxCheckbox.Text = "Turn off accelerated pixel detection";
            this.cpuAvxCheckbox.UseVisualStyleBackColor = true;
            // 
            // adminwarnCheckbox
            // 
            this.adminwarnCheckbox.AutoSize = true;
            this.adminwarnCheckbox.Location = new System.Drawing.Point(12, 152);
            this.adminwarnCheckbox.Name = "adminwarnCheckbox";
            this.adminwarnCheckbox.Size = new System.Drawing.Size(217, 17);
            this.adminwarnCheckbox.TabIndex = 45;
            this.adminwarnCheckbox.Text = "Don\'t warn when rs client is incompatible";
            this.adminwarnCheckbox.UseVisualStyleBackColor = true;
            // 
            // SettingsAdvanced
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.ClientSize = new System.Drawing.Size(299, 432);
            this.Controls.Add(this.helpIcon8);
            this.Controls.Add(this.adminwarnCheckbox);
            this.Controls.Add(this.helpIcon9);
            this.Controls.Add(this.cpuAvxCheckbox);
            this.Controls.Add(this.helpIcon4);
            this.Controls.Add(this.worldDisplayCheckbox);
            this.Controls.Add(this.helpIcon3);
            this.Controls.Add(this.pingdisplayCheckbox);
            this.Controls.Add(this.helpIcon1);
            this.Controls.Add(this.fpscounterCheckbox);
            this.Controls.Add(this.helpIcon7);
            this.Controls.Add(this.debugNotepadCheckbox);
            this.Controls.Add(this.helpIcon6);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.fpsInactive);
            this.Controls.Add(this.fpsActive);
            this.Controls.Add(this.fpsCapCheckbox);
            this.Controls.Add(this.helpIcon5);
            this.Controls.Add(this.puushCheckbox);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.helpIcon2);
            this.Controls.Add(this.debugdrawCheckbox);
            this.Controls.Add(this.label1);
            this.Icon = global::Velrorel.Alt1.Properties.Resources.icon;
            this.Name = "SettingsAdvanced";
            this.Text = "Advanced Settings";
            this.TopMost = true;
            this.groupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fpsActive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpsInactive)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
