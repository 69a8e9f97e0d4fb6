/*
 * A borderless, always-on-top popup with no taskbar entry that hosts one quick-menu panel. Tomato
 * is the transparency key, so only the panel's own drawing shows. The panel receives this form as
 * its parentwnd.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Controls;
using Velrorel.Alt1.customControls;
using Newtonsoft.Json;

namespace Velrorel.Alt1.mainWindows
{
    public class QuickMenuSub : Form
    {
        private System.ComponentModel.IContainer components = null;
        public Velrorel.Alt1.customControls.QuickMenuPanel appPanel;

        public QuickMenuSub()
        {
            InitializeComponent();
            appPanel.parentwnd = this;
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
            this.appPanel = new Velrorel.Alt1.customControls.QuickMenuPanel();
            this.SuspendLayout();
            // 
            // appPanel
            // 
            this.appPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.appPanel.BackColor = System.Drawing.Color.Transparent;
            this.appPanel.borderColor = System.Drawing.Color.Black;
            this.appPanel.borderRadius = 10F;
            this.appPanel.borderWidth = 1F;
            this.appPanel.gradientAngle = 90F;
            this.appPanel.gradientEnd = System.Drawing.Color.FromArgb(210, 210, 210);
            this.appPanel.gradientStart = System.Drawing.Color.FromArgb(240, 240, 240);
            this.appPanel.Location = new System.Drawing.Point(0, 0);
            this.appPanel.Name = "appPanel";
            this.appPanel.Size = new System.Drawing.Size(200, 300);
            this.appPanel.TabIndex = 0;
            // 
            // QuickMenuSub
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Tomato;
            this.ClientSize = new System.Drawing.Size(200, 300);
            this.Controls.Add(this.appPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "QuickMenuSub";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "QuickMenuSub";
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.Color.Tomato;
            this.ResumeLayout(false);
        }
    }
}
