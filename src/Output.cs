/*
 * The program's log: every line goes to the standard output and into a list that the console
 * window shows. Create opens that window, or brings the open one to the front.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
    class Output : Form
    {
        static readonly List<string> lines = new List<string>();
        static Output window = null;
        TextBox textBox;

        public static void Log(object message)
        {
            var line = DateTime.Now.ToString("HH:mm:ss") + " " + message;
            Console.WriteLine(line);
            lock (lines) lines.Add(line);
            var w = window;
            if (w != null && w.IsHandleCreated) w.BeginInvoke(new Action(() => w.textBox.AppendText(line + Environment.NewLine)));
        }

        public static void Create()
        {
            if (window != null)
            {
                window.Activate();
                return;
            }
            window = new Output();
            window.Show();
        }

        Output()
        {
            Text = "Alt1 console";
            Icon = Properties.Resources.icon;
            Size = new Size(600, 400);
            textBox = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, BackColor = Color.Black, ForeColor = Color.LightGray };
            lock (lines) textBox.Text = string.Join(Environment.NewLine, lines) + Environment.NewLine;
            Controls.Add(textBox);
            FormClosed += (s, e) => window = null;
        }
    }
}
