/*
 * The text that follows the mouse cursor for apps: SetTooltip shows the tooltip of the first app
 * window that has one beside the cursor, and hides it when no window has one. It runs on the main
 * thread and never takes the focus.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
    class CursorTooltip : Form
    {
        static CursorTooltip current;

        Label textLabel = new Label { AutoSize = true, ForeColor = Color.White };
        System.Windows.Forms.Timer followTimer = new System.Windows.Forms.Timer { Interval = 20 };

        CursorTooltip()
        {
            FormBorderStyle = FormBorderStyle.None;
            BackColor = Color.Black;
            ShowInTaskbar = false;
            TopMost = true;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            StartPosition = FormStartPosition.Manual;
            Controls.Add(textLabel);
            followTimer.Tick += (s, e) => Location = Cursor.Position + new Size(16, 16);
        }

        protected override bool ShowWithoutActivation => true;

        public static void SetTooltip()
        {
            if (Thread.CurrentThread.ManagedThreadId != Program.mainThread.ManagedThreadId)
            {
                Program.dispatcher.BeginInvoke(new Action(SetTooltip));
                return;
            }
            var text = Program.context.allAppWindows.Select(w => w.tooltip).FirstOrDefault(t => !string.IsNullOrEmpty(t));
            if (text == null)
            {
                current?.followTimer.Stop();
                current?.Hide();
                return;
            }
            if (current == null)
            {
                current = new CursorTooltip();
            }
            current.textLabel.Text = text;
            current.Location = Cursor.Position + new Size(16, 16);
            current.Show();
            current.followTimer.Start();
        }
    }
}
