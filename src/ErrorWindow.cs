/*
 * Describes an exception for a bug report (version, CPU features, the exception) and shows it
 * with the answer of the report upload. A window made for a fatal error ends the program when
 * it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
    class ErrorWindow : Form
    {
        /// <summary>
        /// The CPU features logged at startup.
        /// </summary>
        public static string CpuFeatureString = "";

        public static string ErrorString(Exception ex)
        {
            return "Alt1 version: " + Constants.releaseString + "\r\n"
                + "OS: " + Environment.OSVersion + "\r\n"
                + "CPU features: " + CpuFeatureString + "\r\n"
                + "Time: " + DateTime.UtcNow.ToString("u") + "\r\n\r\n"
                + ex.ToString();
        }

        public static ErrorWindow Create(Exception ex, string reportResponse, bool shutdown)
        {
            var window = new ErrorWindow();
            window.Text = "Alt1 error";
            window.Icon = Properties.Resources.icon;
            window.Size = new Size(600, 400);
            var label = new Label { Dock = DockStyle.Top, Height = 40, Text = "An error occurred" + (shutdown ? " and Alt1 has to close" : "") + ". Report: " + reportResponse };
            var text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = ErrorString(ex) };
            window.Controls.Add(text);
            window.Controls.Add(label);
            if (shutdown) window.FormClosed += (s, e) => Program.ExitMain();
            return window;
        }
    }
}
