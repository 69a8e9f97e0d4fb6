/*
 * Asks the user before a command from a source that is not trusted runs: it shows itself with the
 * command's description, and only Confirm runs the action, after closing the window.
 */
using System;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
    public class CommandConfirmWindow : Form
    {
        private Label promptLabel;
        private Button confirmButton;
        private Button cancelButton;

        public CommandConfirmWindow(string prompt, Action action)
        {
            InitializeComponent();
            promptLabel.Text = prompt;
            confirmButton.Click += (s, e) =>
            {
                // The window closes first, so the prompt is gone before the command starts.
                Close();
                action();
            };
            cancelButton.Click += (s, e) => Close();
            // Creating the window shows it without blocking, so the constructor returns before the
            // user answers.
            Show();
        }

        /// <summary>
        /// Enter triggers Confirm and Escape triggers Cancel, through AcceptButton and CancelButton
        /// below.
        /// </summary>
        private void InitializeComponent()
        {
            this.promptLabel = new System.Windows.Forms.Label();
            this.confirmButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // promptLabel
            // 
            this.promptLabel.Location = new System.Drawing.Point(12, 9);
            this.promptLabel.Name = "promptLabel";
            this.promptLabel.Size = new System.Drawing.Size(336, 70);
            this.promptLabel.TabIndex = 0;
            // 
            // confirmButton
            // 
            this.confirmButton.Location = new System.Drawing.Point(192, 85);
            this.confirmButton.Name = "confirmButton";
            this.confirmButton.Size = new System.Drawing.Size(75, 23);
            this.confirmButton.TabIndex = 1;
            this.confirmButton.Text = "Confirm";
            this.confirmButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(273, 85);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // CommandConfirmWindow
            // 
            this.AcceptButton = this.confirmButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(360, 120);
            this.Controls.Add(this.promptLabel);
            this.Controls.Add(this.confirmButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = global::Velrorel.Alt1.Properties.Resources.icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CommandConfirmWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Confirm command";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
