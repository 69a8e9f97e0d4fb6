/*
 * Opens a URL in an always-on-top window filled by an Alt1Browser. The window has no minimize or
 * maximize buttons, icon or taskbar entry. Because StartPosition is Manual, it opens at the
 * Location its creator sets.
 */
using System.Windows.Forms;

namespace Velrorel.Alt1.webview
{
	public class PopupBrowser : Form
	{
		public Alt1Browser browser;
		private System.ComponentModel.IContainer components = null;

		public PopupBrowser(string url)
		{
			InitializeComponent();
			this.TopMost = true;
			this.browser = new Alt1Browser(url);
			this.browser.Dock = DockStyle.Fill;
			this.Controls.Add(this.browser);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 262);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PopupBrowser";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "Popup";
			this.ResumeLayout(false);
		}
	}	
}
