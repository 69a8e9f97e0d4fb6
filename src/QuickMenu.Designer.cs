namespace Velrorel.Alt1
{
    partial class QuickMenu
    {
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
            this.appListPanel = new Velrorel.Alt1.customControls.QuickMenuPanel();
            this.extraPanel = new Velrorel.Alt1.customControls.BorderedPanel();
            this.descrPanel = new Velrorel.Alt1.customControls.BorderedPanel();
            this.appDescrLabel = new System.Windows.Forms.Label();
            this.appNameLabel = new System.Windows.Forms.Label();
            this.borderedPanel2 = new Velrorel.Alt1.customControls.BorderedPanel();
            this.captureButton = new Velrorel.Alt1.customControls.ListButton();
            this.uploadedImgsButton = new Velrorel.Alt1.customControls.ListButton();
            this.settingsButton = new Velrorel.Alt1.customControls.ListButton();
            this.browserButton = new Velrorel.Alt1.customControls.ListButton();
            this.exitButton = new Velrorel.Alt1.customControls.ListButton();
            this.descrPanel.SuspendLayout();
            this.borderedPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // appListPanel
            // 
            this.appListPanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.appListPanel.BackColor = System.Drawing.Color.Transparent;
            this.appListPanel.borderColor = System.Drawing.Color.Black;
            this.appListPanel.borderRadius = 10F;
            this.appListPanel.borderWidth = 1F;
            this.appListPanel.gradientAngle = 90F;
            this.appListPanel.gradientEnd = System.Drawing.Color.FromArgb(200, 200, 200);
            this.appListPanel.gradientStart = System.Drawing.Color.White;
            this.appListPanel.Location = new System.Drawing.Point(0, 61);
            this.appListPanel.Name = "appListPanel";
            this.appListPanel.Size = new System.Drawing.Size(200, 259);
            this.appListPanel.TabIndex = 1;
            // 
            // extraPanel
            // 
            this.extraPanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.extraPanel.BackColor = System.Drawing.Color.Transparent;
            this.extraPanel.borderColor = System.Drawing.Color.Black;
            this.extraPanel.borderRadius = 10F;
            this.extraPanel.borderWidth = 1F;
            this.extraPanel.gradientAngle = 90F;
            this.extraPanel.gradientEnd = System.Drawing.Color.FromArgb(230, 230, 230);
            this.extraPanel.gradientStart = System.Drawing.Color.White;
            this.extraPanel.Location = new System.Drawing.Point(175, 138);
            this.extraPanel.Name = "extraPanel";
            this.extraPanel.Size = new System.Drawing.Size(175, 20);
            this.extraPanel.TabIndex = 4;
            // 
            // descrPanel
            // 
            this.descrPanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.descrPanel.AutoSize = true;
            this.descrPanel.BackColor = System.Drawing.Color.Transparent;
            this.descrPanel.borderColor = System.Drawing.Color.Black;
            this.descrPanel.borderRadius = 10F;
            this.descrPanel.borderWidth = 1F;
            this.descrPanel.Controls.Add(this.appDescrLabel);
            this.descrPanel.Controls.Add(this.appNameLabel);
            this.descrPanel.gradientAngle = 90F;
            this.descrPanel.gradientEnd = System.Drawing.Color.FromArgb(230, 230, 230);
            this.descrPanel.gradientStart = System.Drawing.Color.White;
            this.descrPanel.Location = new System.Drawing.Point(206, 29);
            this.descrPanel.MaximumSize = new System.Drawing.Size(132, 1000);
            this.descrPanel.Name = "descrPanel";
            this.descrPanel.Size = new System.Drawing.Size(132, 129);
            this.descrPanel.TabIndex = 3;
            this.descrPanel.Visible = false;
            // 
            // appDescrLabel
            // 
            this.appDescrLabel.AutoSize = true;
            this.appDescrLabel.Location = new System.Drawing.Point(0, 28);
            this.appDescrLabel.MaximumSize = new System.Drawing.Size(132, 0);
            this.appDescrLabel.Name = "appDescrLabel";
            this.appDescrLabel.Padding = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.appDescrLabel.Size = new System.Drawing.Size(43, 18);
            this.appDescrLabel.TabIndex = 1;
            this.appDescrLabel.Text = "descr";
            this.appDescrLabel.UseMnemonic = false;
            // 
            // appNameLabel
            // 
            this.appNameLabel.BackColor = System.Drawing.Color.Transparent;
            this.appNameLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.appNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.appNameLabel.Location = new System.Drawing.Point(0, 0);
            this.appNameLabel.Margin = new System.Windows.Forms.Padding(5);
            this.appNameLabel.Name = "appNameLabel";
            this.appNameLabel.Padding = new System.Windows.Forms.Padding(5);
            this.appNameLabel.Size = new System.Drawing.Size(132, 30);
            this.appNameLabel.TabIndex = 0;
            this.appNameLabel.Text = "App title";
            this.appNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.appNameLabel.UseMnemonic = false;
            // 
            // borderedPanel2
            // 
            this.borderedPanel2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.borderedPanel2.BackColor = System.Drawing.Color.Transparent;
            this.borderedPanel2.borderColor = System.Drawing.Color.Black;
            this.borderedPanel2.borderRadius = 10F;
            this.borderedPanel2.borderWidth = 1F;
            this.borderedPanel2.Controls.Add(this.captureButton);
            this.borderedPanel2.Controls.Add(this.uploadedImgsButton);
            this.borderedPanel2.Controls.Add(this.settingsButton);
            this.borderedPanel2.Controls.Add(this.browserButton);
            this.borderedPanel2.Controls.Add(this.exitButton);
            this.borderedPanel2.gradientAngle = 90F;
            this.borderedPanel2.gradientEnd = System.Drawing.Color.FromArgb(200, 200, 200);
            this.borderedPanel2.gradientStart = System.Drawing.Color.FromArgb(240, 240, 240);
            this.borderedPanel2.Location = new System.Drawing.Point(175, 164);
            this.borderedPanel2.Name = "borderedPanel2";
            this.borderedPanel2.Size = new System.Drawing.Size(175, 148);
            this.borderedPanel2.TabIndex = 2;
            // 
            // captureButton
            // 
            this.captureButton.activeColor = System.Drawing.Color.Transparent;
            this.captureButton.appText = "Capture screen";
            this.captureButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.captureButton.hoverColor = System.Drawing.Color.FromArgb(100, 100, 100);
            this.captureButton.icon = Velrorel.Alt1.Properties.Resources.captureIcon;
            this.captureButton.Location = new System.Drawing.Point(32, 36);
            this.captureButton.Name = "captureButton";
            this.captureButton.Size = new System.Drawing.Size(131, 24);
            this.captureButton.spaceImg = true;
            this.captureButton.TabIndex = 1;
            // 
            // uploadedImgsButton
            // 
            this.uploadedImgsButton.activeColor = System.Drawing.Color.Transparent;
            this.uploadedImgsButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.uploadedImgsButton.appText = "Uploaded imgs";
            this.uploadedImgsButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.uploadedImgsButton.hoverColor = System.Drawing.Color.FromArgb(100, 100, 100);
            this.uploadedImgsButton.icon = Velrorel.Alt1.Properties.Resources.recentUploadsIconAlt;
            this.uploadedImgsButton.Location = new System.Drawing.Point(32, 60);
            this.uploadedImgsButton.Name = "uploadedImgsButton";
            this.uploadedImgsButton.Size = new System.Drawing.Size(131, 24);
            this.uploadedImgsButton.spaceImg = true;
            this.uploadedImgsButton.TabIndex = 4;
            // 
            // settingsButton
            // 
            this.settingsButton.activeColor = System.Drawing.Color.Transparent;
            this.settingsButton.appText = "Settings";
            this.settingsButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.settingsButton.hoverColor = System.Drawing.Color.FromArgb(100, 100, 100);
            this.settingsButton.icon = Velrorel.Alt1.Properties.Resources.settingsCog;
            this.settingsButton.Location = new System.Drawing.Point(32, 84);
            this.settingsButton.Name = "settingsButton";
            this.settingsButton.Size = new System.Drawing.Size(131, 24);
            this.settingsButton.spaceImg = true;
            this.settingsButton.TabIndex = 2;
            // 
            // browserButton
            // 
            this.browserButton.activeColor = System.Drawing.Color.Transparent;
            this.browserButton.appText = "Browser";
            this.browserButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browserButton.hoverColor = System.Drawing.Color.FromArgb(100, 100, 100);
            this.browserButton.icon = Velrorel.Alt1.Properties.Resources.chromiumIcom;
            this.browserButton.Location = new System.Drawing.Point(32, 12);
            this.browserButton.Name = "browserButton";
            this.browserButton.Size = new System.Drawing.Size(131, 24);
            this.browserButton.spaceImg = true;
            this.browserButton.TabIndex = 0;
            // 
            // exitButton
            // 
            this.exitButton.activeColor = System.Drawing.Color.Transparent;
            this.exitButton.appText = "Exit";
            this.exitButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.exitButton.hoverColor = System.Drawing.Color.FromArgb(100, 100, 100);
            this.exitButton.icon = Velrorel.Alt1.Properties.Resources.exitIcon;
            this.exitButton.Location = new System.Drawing.Point(32, 108);
            this.exitButton.Name = "exitButton";
            this.exitButton.Size = new System.Drawing.Size(131, 24);
            this.exitButton.spaceImg = true;
            this.exitButton.TabIndex = 3;
            // 
            // QuickMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Tomato;
            this.ClientSize = new System.Drawing.Size(350, 320);
            this.Controls.Add(this.appListPanel);
            this.Controls.Add(this.extraPanel);
            this.Controls.Add(this.descrPanel);
            this.Controls.Add(this.borderedPanel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "QuickMenu";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "QuickMenu";
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.Color.Tomato;
            this.descrPanel.ResumeLayout(false);
            this.descrPanel.PerformLayout();
            this.borderedPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Velrorel.Alt1.customControls.QuickMenuPanel appListPanel;
        private Velrorel.Alt1.customControls.BorderedPanel borderedPanel2;
        private Velrorel.Alt1.customControls.ListButton browserButton;
        private Velrorel.Alt1.customControls.ListButton captureButton;
        private Velrorel.Alt1.customControls.ListButton exitButton;
        private Velrorel.Alt1.customControls.ListButton settingsButton;
        private Velrorel.Alt1.customControls.BorderedPanel descrPanel;
        private System.Windows.Forms.Label appNameLabel;
        private System.Windows.Forms.Label appDescrLabel;
        private Velrorel.Alt1.customControls.BorderedPanel extraPanel;
        private Velrorel.Alt1.customControls.ListButton uploadedImgsButton;
    }
}
