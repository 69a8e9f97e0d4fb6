/*
 * The options for any window, shown at the cursor by the window options hotkey for the active
 * window: clone the whole window or an area of it into a small always-on-top copy (ThumbWrapper).
 */
using System;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
    static class WindowOptions
    {
        public static void Create(IntPtr hwnd)
        {
            var menu = new ContextMenuStrip();
            menu.Items.Add(new ToolStripMenuItem(Lib.TrimString(WinApiPlug.GetWindowText(hwnd), 30)) { Enabled = false });
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add("Clone window", null, (s, e) => new ThumbWrapper(hwnd, true));
            menu.Items.Add("Clone area", null, (s, e) => new ThumbWrapper(hwnd));
            WinApiPlug.SetForegroundWindow(menu.Handle);
            menu.Show(Cursor.Position);
        }
    }
}
