/*
 * The window shown on the first start after installing: a short welcome telling how to reach the
 * program. Its more-info button opens the help page under Constants.httpOrigin and closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
    /// <summary>
    /// Welcome dialog shown as a fixed-size window, centred and kept on top, with a short message
    /// on how to reach the program; Close simply closes it, while More info first opens the help
    /// page in the browser and then closes it.
    /// </summary>
    public class FirstRun : Form
    {
        private Label messageBody;
        private Button closeButton;
        private Button moreinfoButton;

        public FirstRun()
        {
            InitializeComponent();
            closeButton.Click += (s, e) => Close();
            moreinfoButton.Click += (s, e) =>
            {
                Lib.OpenBrowser(Constants.httpOrigin + "/help_alt1");
                Close();
            };
        }

        private void InitializeComponent()
        {
            this.messageBody = new Label();
            this.closeButton = new Button();
            this.moreinfoButton = new Button();
            this.SuspendLayout();
            // 
            // messageBody
            // 
            this.messageBody.Location = new Point(12, 12);
            this.messageBody.Size = new Size(336, 70);
            this.messageBody.Text = "Alt1 Toolkit is installed and runs in the system tray.\n\nPress Alt+1 over the game to open apps for what is under the mouse, or click the tray icon to show or hide the app windows.";
            // 
            // moreinfoButton
            // 
            this.moreinfoButton.Location = new Point(168, 90);
            this.moreinfoButton.Size = new Size(87, 23);
            this.moreinfoButton.Text = "More info";
            this.moreinfoButton.UseVisualStyleBackColor = true;
            // 
            // closeButton
            // 
            this.closeButton.Location = new Point(261, 90);
            this.closeButton.Size = new Size(87, 23);
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // FirstRun
            // 
            this.ClientSize = new Size(360, 125);
            this.Controls.Add(this.messageBody);
            this.Controls.Add(this.moreinfoButton);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = Properties.Resources.icon;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Welcome to Alt1 Toolkit";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
