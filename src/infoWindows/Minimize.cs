/*
 * One-time tip shown through InfoProvider: how the minimize button of an app window works.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velrorel.Alt1.infoWindows
{
    /// <summary>
    /// A fixed tool window that stays above other windows, opens in the middle of the screen and
    /// gets no taskbar button.
    /// </summary>
    class Minimize : Form
    {
        public Minimize()
        {
            Text = "Minimize";
            TopMost = true;
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            // The label fills this 320 by 80 client area, less 8 pixels of padding on each side.
            ClientSize = new Size(320, 80);
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(8),
                Text = "Left-click the minimize button to shrink an app window to its buttons, click it again to restore. Right-click it to hide the window until the mouse moves away.",
            });
        }
    }
}
