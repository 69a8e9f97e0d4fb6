/*
 * A skinned app window frame around another window of this program, a window clone that the user
 * embeds in Alt1 from the clone's menu. The wrapped window stays a top-level window: it is kept
 * over the frame's content area and just above the frame whenever the frame moves, resizes or is
 * activated, is hidden and shown with it, and is left out of the task switcher while wrapped. The
 * frame pins to the game client like any app window, and the wrapped window follows the frame.
 * Closing the wrapped window closes the frame; closing the frame gives the window back.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
    public class NisWrapper : NisWindow
    {
        public IntPtr embedHwnd;
        Form embed;

        public static NisWrapper GetEmbed(IntPtr hwnd)
        {
            return Program.context.nisWindows.OfType<NisWrapper>().FirstOrDefault(w => w.embedHwnd == hwnd);
        }

        public static NisWrapper Create(IntPtr hwnd)
        {
            var nis = new NisWrapper(hwnd);
            nis.Show();
            return nis;
        }

        NisWrapper(IntPtr hwnd) : base(null)
        {
            embedHwnd = hwnd;
            embed = (Form)Control.FromHandle(hwnd);
            Text = embed.Text;
            SetLook(Config.current.skinId, Config.current.defaultLayout);
            var r = embed.Bounds;
            var c = contentPanel.Bounds;
            Bounds = new Rectangle(r.X - c.X, r.Y - c.Y, r.Width + Width - c.Width, r.Height + Height - c.Height);
            SetStartWS(false);

            LocationChanged += (s, e) => FitEmbed();
            SizeChanged += (s, e) => FitEmbed();
            Activated += (s, e) => FitEmbed();
            embed.FormClosed += (s, e) => Close();
        }

        void FitEmbed()
        {
            embed.Bounds = contentPanel.RectangleToScreen(contentPanel.ClientRectangle);
            WinApiPlug.SetWindowPos(Handle, embedHwnd, 0, 0, 0, 0, WinApiPlug.SWP.NOMOVE | WinApiPlug.SWP.NOSIZE | WinApiPlug.SWP.NOACTIVATE);
        }

        /// <summary>
        /// Gives the wrapped window its start style back (true) or hides it from the task switcher
        /// (false). WinForms rewrites the style when opacity or click-through change, so the clone
        /// calls this again then.
        /// </summary>
        public void SetStartWS(bool start)
        {
            int ws = WinApiPlug.GetWindowLong(embedHwnd, WinApiPlug.GWL.EXSTYLE);
            WinApiPlug.SetWindowLong(embedHwnd, WinApiPlug.GWL.EXSTYLE, start ? ws & ~0x80 : ws | 0x80); //WS_EX_TOOLWINDOW
        }

        public override void SetVisibility(bool visible)
        {
            base.SetVisibility(visible);
            embed.Visible = visible;
        }

        public override void CloseEvent(object sender, FormClosingEventArgs e)
        {
            base.CloseEvent(sender, e);
            SetStartWS(true);
        }
    }
}
