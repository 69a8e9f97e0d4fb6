/*
 * Stands in for the game client: a plain window titled "RuneScape" (what RsInstance.IsRsHwnd looks
 * for) with an 800x600 client area showing a still picture that holds what the program's readers
 * look for: a chat box (its three-line borders) with chat lines, a right-click menu headed by the
 * chooseopt image, an XP counter and the home teleport icon. Text is drawn with GlyphFont, from
 * which --makefonts DIR writes the OCR font data.
 * Reference images are read from src/Resources (or the folder given by --resources DIR).
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GameClient
{
    static class Program
    {
        const string ascii = "!\"#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}~";
        public static readonly GlyphFont chat = new GlyphFont("DejaVu Sans", 11, FontStyle.Regular, true, ascii, 'x');
        public static readonly GlyphFont chatNoShadow = new GlyphFont("DejaVu Sans", 11, FontStyle.Regular, false, ascii, 'x');
        public static readonly GlyphFont xp = new GlyphFont("DejaVu Sans", 12, FontStyle.Bold, true, "0123456789,", '0');

        [STAThread]
        static void Main(string[] args)
        {
            string res = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../src/Resources");
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--resources") res = args[i + 1];
                if (args[i] != "--makefonts") continue;
                File.WriteAllText(Path.Combine(args[i + 1], "fontchat.json"), chat.ToJson());
                File.WriteAllText(Path.Combine(args[i + 1], "fontchatnoshadow.json"), chatNoShadow.ToJson());
                File.WriteAllText(Path.Combine(args[i + 1], "fontxpcounter.json"), xp.ToJson());
                return;
            }
            Application.Run(new GameWindow(Picture(res)));
        }

        static void Image(Graphics g, string res, string name, int x, int y)
        {
            using (var img = new Bitmap(Path.Combine(res, name + ".png")))
            {
                g.DrawImage(img, new Rectangle(x, y, img.Width, img.Height));
            }
        }

        /// <summary>The client area's picture.</summary>
        public static Bitmap Picture(string res)
        {
            var bmp = new Bitmap(800, 600);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.FromArgb(34, 44, 30));
                Image(g, res, "matchhomeport1", 12, 12);

                // XP counter: numbers in (220,220,220) on black, left aligned
                g.FillRectangle(Brushes.Black, 600, 40, 150, 90);
                xp.Draw(g, "12,345,678", Color.FromArgb(220, 220, 220), 620, 70);
                xp.Draw(g, "1,234,567", Color.FromArgb(220, 220, 220), 620, 90);
                xp.Draw(g, "305,120", Color.FromArgb(220, 220, 220), 620, 110);

                // right-click menu: light frame, the "Choose Option" header 3 pixels inside it, entries
                var m = new Rectangle(470, 220, 190, 90);
                g.FillRectangle(new SolidBrush(Color.FromArgb(20, 18, 15)), m);
                g.DrawRectangle(new Pen(Color.FromArgb(200, 200, 200)), m.X, m.Y, m.Width - 1, m.Height - 1);
                Image(g, res, "chooseopt", m.X + 3, m.Y + 3);
                string[] actions = { "Walk here", "Talk to", "Examine", "Cancel" };
                string[] targets = { "", "Hans", "Hans", "" };
                for (int i = 0; i < actions.Length; i++)
                {
                    int x = chat.Draw(g, actions[i], Color.White, m.X + 5, m.Y + 31 + i * 16);
                    chat.Draw(g, targets[i], Color.FromArgb(255, 255, 0), x + chat.spacewidth, m.Y + 31 + i * 16);
                }

                // chat box between two borders of (88,88,88), (122,122,122), (28,28,28) lines
                var c = new Rectangle(8, 440, 520, 150);
                g.FillRectangle(new SolidBrush(Color.FromArgb(22, 20, 17)), c);
                foreach (int y in new[] { c.Y, c.Bottom - 3 })
                {
                    g.FillRectangle(new SolidBrush(Color.FromArgb(88, 88, 88)), c.X, y, c.Width, 1);
                    g.FillRectangle(new SolidBrush(Color.FromArgb(122, 122, 122)), c.X, y + 1, c.Width, 1);
                    g.FillRectangle(new SolidBrush(Color.FromArgb(28, 28, 28)), c.X, y + 2, c.Width, 1);
                }
                int b = c.Bottom - 3 - 8;
                chat.Draw(g, "The quick brown fox jumps over the lazy dog. 0123456789", Color.FromArgb(215, 195, 119), c.X + 5, b);
                chat.Draw(g, "Alice has logged in.", Color.FromArgb(164, 153, 125), c.X + 5, b - 14);
                int e = chat.Draw(g, "[12:05] Bob:", Color.White, c.X + 5, b - 28);
                chat.Draw(g, "Hello there, how are you?", Color.FromArgb(127, 169, 255), e + chat.spacewidth, b - 28);
                chat.Draw(g, "Welcome to the game.", Color.White, c.X + 5, b - 42);
            }
            return bmp;
        }
    }

    class GameWindow : Form
    {
        readonly Bitmap picture;

        public GameWindow(Bitmap picture)
        {
            this.picture = picture;
            Text = "RuneScape";
            FormBorderStyle = FormBorderStyle.FixedSingle;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(40, 40);
            ClientSize = picture.Size;
            DoubleBuffered = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImageUnscaled(picture, 0, 0);
        }

        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport("libX11.so.6")] static extern int XQueryTree(IntPtr display, IntPtr w, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
        [DllImport("libX11.so.6")] static extern int XChangeProperty(IntPtr display, IntPtr w, IntPtr property, IntPtr type, int format, int mode, ref IntPtr data, int count);
        [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);

        /// <summary>
        /// Mono sets no _NET_WM_PID; the window and its X parents below the root get this
        /// process's id, as a game client's window tells its process.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            IntPtr display = XOpenDisplay(IntPtr.Zero), pid = (IntPtr)Process.GetCurrentProcess().Id, root, parent, children;
            int count;
            for (var w = Handle; XQueryTree(display, w, out root, out parent, out children, out count) != 0 && w != root; w = parent)
            {
                XChangeProperty(display, w, XInternAtom(display, "_NET_WM_PID", false), (IntPtr)6, 32, 0, ref pid, 1);
            }
            XCloseDisplay(display);
        }
    }
}
