/*
 * Maintains one shared news window that hosts a browser showing either the news page or a single
 * message. Create builds the window on first use; later calls only navigate the existing browser.
 * Closing the window clears the static reference, so the next Create builds a new one.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Controls;

namespace Velrorel.Alt1.menus
{
    public class NewsWindow : Form
    {
        public static List<NewsMessage> messages { get { return Config.current.newsMessages; } }

        public Alt1Browser webview;

        private System.ComponentModel.IContainer components = null;

        public static NewsWindow currentWindow = null;

        public static int maxMessage = 6;

        public static NewsWindow Create()
        {
            return Create(null);
        }

        public static NewsWindow Create(NewsMessage mes)
        {
            if (currentWindow == null)
            {
                currentWindow = new NewsWindow(mes);
            }
            else
            {
                currentWindow.webview.Load(getLocation(mes));
            }
            return currentWindow;
        }

        public static string getLocation(NewsMessage mes)
        {
            // Both the query and the fragment carry the message id: id 42 gives messageUrl +
            // "?id=42#42".
            if (mes != null) return Constants.messageUrl + "?id=" + mes.raw.id.ToString() + "#" + mes.raw.id.ToString();
            else return Constants.messageUrl;
        }

        public NewsWindow(NewsMessage mes)
        {
            InitializeComponent();
            webview = new Alt1Browser(getLocation(mes));
            webview.Dock = DockStyle.Fill;
            Controls.Add(webview);
            // The window shows itself during construction, so callers of Create need no extra
            // step.
            Show();
            FormClosed += NewsWindow_FormClosed;
        }
        void NewsWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Cleared here so that Create builds a fresh window instead of loading into a closed
            // one.
            currentWindow = null;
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
            this.SuspendLayout();
            // 
            // NewsWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 421);
            this.Icon = global::Velrorel.Alt1.Properties.Resources.icon;
            this.Name = "NewsWindow";
            this.Text = "VelroRel News";
            this.ResumeLayout(false);
        }
    }
}
