/*
 * A small always-on-top information dialog with a system information icon, a message and an
 * opt-out checkbox. Its OK button closes the dialog and runs the caller's callback only when the
 * checkbox is ticked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Media;

namespace Velrorel.Alt1.menus
{
    public class InfoDialogDontShowAgain : Form
    {
        private IContainer components = null;
        private Label messageBody;
        private Button closeButton;
        private CheckBox checkbox;
        private PictureBox pictureBox1;

        public InfoDialogDontShowAgain(String title, String body, String checkboxtext, Action toggleignore)
        {
            InitializeComponent();
            pictureBox1.Image = Bitmap.FromHicon(SystemIcons.Information.Handle);
            Text = title;
            messageBody.Text = body;
            checkbox.Text = checkboxtext;
            // The callback runs after Close and only from this button, so closing through the
            // title bar never records the opt-out.
            closeButton.Click += (s, e) => {
                Close();
                if (checkbox.Checked && toggleignore != null)
                    toggleignore.Invoke();
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.messageBody = new System.Windows.Forms.Label();
            this.closeButton = new System.Windows.Forms.Button();
            this.checkbox = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // messageBody
            // 
            this.messageBody.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.messageBody.Location = new System.Drawing.Point(66, 9);
            this.messageBody.Name = "messageBody";
            this.messageBody.Size = new System.Drawing.Size(279, 48);
            this.messageBody.TabIndex = 0;
            this.messageBody.Text = "message";
            // 
            // closeButton
            // 
            this.closeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.closeButton.Location = new System.Drawing.Point(123, 85);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(87, 23);
            this.closeButton.TabIndex = 1;
            this.closeButton.Text = "OK";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // checkbox
            // 
            this.checkbox.AutoSize = true;
            this.checkbox.Location = new System.Drawing.Point(69, 60);
            this.checkbox.Name = "checkbox";
            this.checkbox.Size = new System.Drawing.Size(108, 17);
            this.checkbox.TabIndex = 2;
            this.checkbox.Text = "Don't show again";
            this.checkbox.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(12, 9);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // InfoDialogDontShowAgain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(357, 120);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.checkbox);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.messageBody);
            this.Icon = global::Velrorel.Alt1.Properties.Resources.icon;
            this.Name = "InfoDialogDontShowAgain";
            this.Text = "Title";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
