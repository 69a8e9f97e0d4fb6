/*
 * Shared static helpers used across the program: logging for tasks nobody awaits, thread
 * assertions, string and URL utilities, screen geometry, timers, activator regexes, downloads,
 * process launching and image conversion. The geometry helpers build on each other: MoveInScreen
 * picks a monitor's working area with GetRectScreen and clamps into it with MoveInRect, and
 * MoveNextTo places a box beside a region before clamping it the same way. Delay keeps its
 * countdown only in its timer's tick closure. GlobalMouseHandler is a message filter that raises
 * an event for mouse-move messages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Web;
using System.Windows.Media.Imaging;
using System.Windows.Media;

namespace Velrorel.Alt1
{
    public static class Lib
    {
        /// <summary>
        /// A null task is ignored, and only the first inner exception of a faulted task is logged.
        /// </summary>
        public static void Forget(this System.Threading.Tasks.Task task)
        {
            // Nothing awaits the task, so a failure is only logged.
            task?.ContinueWith(t => Output.Log(t.Exception.InnerException), System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted);
        }
        /// <summary>
        /// Sum of the absolute width and height differences; e.g. (10,5) against (7,9) gives 3 + 4
        /// = 7.
        /// </summary>
        public static float compareSizeF(SizeF a, SizeF b) { return Math.Abs(a.Width - b.Width) + Math.Abs(a.Height - b.Height); }

        public static void AssertThreadMain()
        {
            AssertThread(Program.mainThread);
        }

        public static void AssertThread(Thread thr)
        {
            // The check runs only in non-release builds; release builds never throw here.
            if (!Constants.isRelease && Thread.CurrentThread.ManagedThreadId != thr.ManagedThreadId) throw new Exception("Method running on wrong thread");
        }

        public static string PrependSlash(string input)
        {
            // null and "" both become "/", and "a" becomes "/a".
            if (input == null) return "/";
            if (input.Length == 0 || input[0] != '/') return "/" + input;
            return input;
        }
        public static string AppendSlash(string input)
        {
            // "" becomes "/", and "a/" is returned unchanged.
            if (input.Length == 0 || input[input.Length - 1] != '/') return input + "/";
            return input;
        }

        public static string TrimString(string str, int maxlen = 30)
        {
            // Trims, then collapses every whitespace run to one space, then cuts to maxlen and
            // appends "...", so the result can be maxlen + 3 characters long; e.g. "  a\n\n b "
            // gives "a b".
            str = str.Trim();

            str = Regex.Replace(str, @"\s+", " ");
            if (str.Length > maxlen)
                return str.Substring(0, maxlen) + "...";
            return str;
        }

        public static Point LocationOnClient(Control c)
        {
            // Adds the Location of the control and of each ancestor that has a parent, so the
            // top-level control's own position is left out and the result is relative to its
            // client area.
            Point p = new Point(0, 0);
            while (c.Parent != null)
            {
                p.Offset(c.Location);
                c = c.Parent;
            }
            return p;
        }

        /// <summary>
        /// Max is applied last, so min wins if min exceeds max; Clip(0, 10, 15) gives 10.
        /// </summary>
        public static int Clip(int min, int max, int input) { return Math.Max(min, Math.Min(max, input)); }
        public static float Clip(float min, float max, float input) { return Math.Max(min, Math.Min(max, input)); }
        public static double Clip(double min, double max, double input) { return Math.Max(min, Math.Min(max, input)); }

        public static System.Drawing.Color ParseColString(string input)
        {
            // Expects "r,g,b" in decimal; parts after the third are ignored, and byte.Parse throws
            // for values outside 0 to 255.
            var parts = input.Split(',');
            if (parts.Length < 3) throw new Exception("Invalid color string");
            return System.Drawing.Color.FromArgb(byte.Parse(parts[0]), byte.Parse(parts[1]), byte.Parse(parts[2]));
        }

        //moves a rectangle within the union of its screen and a given rectangle
        public static Rectangle MoveInScreen(Rectangle rect, Rectangle combine)
        {
            // Clamping into the union lets the rectangle reach into the given area even where it
            // extends past its own screen.
            return MoveInRect(rect, Rectangle.Union(GetRectScreen(rect), combine));
        }

        public static Rectangle MoveInScreen(Rectangle rect)
        {
            return MoveInRect(rect, GetRectScreen(rect));
        }

        //moves a rectangle within a bounding rectangle
        public static Rectangle MoveInRect(Rectangle rect, Rectangle bounds)
        {
            //too big to fit ? then fit it ^^
            if (rect.Width > bounds.Width) rect.Width = bounds.Width;
            // Shrinking first keeps the right and bottom corrections from pushing the left or top
            // edge past bounds; e.g. in bounds (0,0,1000,800), x = -50 moves to 0, and x = 900
            // with width 200 moves to 800.
            if (rect.Height > bounds.Height) rect.Height = bounds.Height;

            if (rect.Left < bounds.Left) rect.X = bounds.Left;
            if (rect.Top < bounds.Top) rect.Y = bounds.Top;
            if (rect.Right > bounds.Right) rect.X = bounds.Right - rect.Width;
            if (rect.Bottom > bounds.Bottom) rect.Y = bounds.Bottom - rect.Height;

            return rect;
        }

        /// <summary>
        /// Returns the working area that overlaps rect the most; if none overlap, the one whose
        /// centre is nearest rect's centre. The primary screen's working area is the starting
        /// value.
        /// </summary>
        public static Rectangle GetRectScreen(Rectangle rect)
        {
            Rectangle ret = Screen.PrimaryScreen.WorkingArea;
            int maxArea = 0;

            var wareas = new List<Rectangle>();
            foreach (Screen s in Screen.AllScreens)
            {
                wareas.Add(s.WorkingArea);
            }

            foreach (Rectangle area in wareas)
            {
                var inter = Rectangle.Intersect(rect, area);
                // A rectangle that does not overlap gives an empty intersection, so its area is 0
                // and never beats maxArea.
                var interarea = inter.Width * inter.Height;
                if (interarea > maxArea)
                {
                    maxArea = interarea;
                    ret = area;
                }
            }

            //if it does not overlap with a screen at all, select the screen that is closest to it
            if(maxArea == 0)
            {
                var ccdistance = 0.0;
                foreach(var wa in wareas)
                {
                    double xdist = Math.Abs( (rect.X + rect.Width / 2) - (wa.X + wa.Width / 2) );
                    double ydist = Math.Abs( (rect.Y + rect.Height / 2) - (wa.Y + wa.Height / 2) );
                    var cdist = Math.Sqrt(xdist * xdist + ydist * ydist);
                    // ccdistance == 0 marks "no candidate yet", so the first working area is
                    // always taken before distances are compared.
                    if(cdist < ccdistance || ccdistance == 0)
                    {
                        ccdistance = cdist;
                        ret = wa;
                    }
                }
            }

            return ret;
        }

        public static Rectangle MoveNextTo(Rectangle outer, Rectangle inner, Size size)
        {
            int ign;
            return MoveNextTo(outer, inner, size, out ign);
        }

        /// <summary>
        /// Picks a side of inner (0 up, 1 right, 2 down, 3 left) for a box of the given size,
        /// places the box against that side centred along it, then clamps it into outer; dir
        /// reports the chosen side.
        /// </summary>
        public static Rectangle MoveNextTo(Rectangle outer, Rectangle inner, Size size, out int dir)
        {
            // Clipping inner to outer keeps the side spaces non-negative when the two overlap.
            inner = Rectangle.Intersect(outer, inner);

            var directions = new int[] { 0, 1, 2, 3 }; //up,right,down,left
            var innerSpaces = new int[] { inner.Top - outer.Top, outer.Right - inner.Right, outer.Bottom - inner.Bottom, inner.Left - outer.Left }; //space between inner and outer side
            var innerDimensions = new int[] { inner.Width, inner.Height, inner.Width, inner.Height }; //space occupied by inner in opposing direction
            var requestedSizeDimensions = new int[] { size.Width, size.Height, size.Width, size.Height }; //if it does not fit we want to prefer to place in the direction with lowest penetretion of the requested size

            //give each direction a score depending on how well it fits 
            var scores = new int[4];
            // Example: size 200x100, inner (100,100,50,50), outer (0,0,1000,1000). Up:
            // min(200,100)+25 = 125; right: min(400,850)+25 = 425; down: min(200,850)+25 = 225;
            // left: min(400,100)+25 = 125. Right wins.
            for (var i = 0; i < 4; i++)
            {
                var score = 0;
                //count for the space available
                score += Math.Min(2 * requestedSizeDimensions[(i + 1) % 4], innerSpaces[i % 4]);
                //count for the space occupied by the inner we are placing next too
                score += innerDimensions[i % 4] / 2;
                scores[i] = score;
            }

            //the direction with the max score is the winner.
            dir = scores.ToList().IndexOf(scores.Max());

            // IndexOf returns the first highest score, so ties are settled in the order up, right,
            // down, left.
            var ret = new Rectangle(0, 0, size.Width, size.Height);

            //center the oppposite dimension of the direction we are placing for looks
            if (dir == 0 || dir == 2)
            {
                // Example: inner left 100, width 50, box width 200: X = 100 + (50 - 200) / 2 = 25.
                ret.X = (inner.Left + (inner.Width - size.Width) / 2);
                if (dir == 0) ret.Y = inner.Top - size.Height;
                else ret.Y = inner.Bottom;
            }
            else
            {
                ret.Y = (inner.Top + (inner.Height - size.Height) / 2);
                if (dir == 3) ret.X = inner.Left - size.Width;
                else ret.X = inner.Right;
            }

            //we are technically done here, but we still want to put it back into the outer rectangle if it doesnt fit.
            ret = MoveInRect(ret, outer);

            return ret;
        }

        /// <summary>
        /// Any failure to parse origin or to combine the two gives "" instead of an exception.
        /// </summary>
        public static string RelUrl(string origin, string input)
        {
            try
            {
                return new Uri(new Uri(origin), input).AbsoluteUri;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Returns null on any parse or combine failure.
        /// </summary>
        public static System.Uri RelUri(string origin, string relative)
        {
            try
            {
                return new Uri(new Uri(origin), relative);
            }
            catch
            {
                return null;
            }
        }

        public static bool SaveBmp(ImageBuffer bmp)
        {
            return SaveBmp(ScreenReader.ByteArrayToBitmap(bmp));
        }

        /// <summary>
        /// Debug snapshot: in release builds it does nothing and returns false; otherwise it writes
        /// a PNG named by local time in milliseconds into a fixed debug folder, returning false on
        /// any error.
        /// </summary>
        public static bool SaveBmp(Bitmap bmp)
        {
            if (Constants.isRelease) return false;
            try
            {
                long ticks = DateTime.Now.Ticks / 10000;
                bmp.Save(@"C:\Users\devuser\Temp\alt1debug\" + ticks + ".png");
                return true;
            }
            catch
            {
            }
            return false;
        }


        public static long Time()
        {
            // Milliseconds since DateTime's zero point, in UTC (10,000 ticks per millisecond).
            return DateTime.UtcNow.Ticks / 10000;
        }

        public static long TimeJs()
        {
            // Milliseconds since the Unix epoch, the scale of JavaScript's Date.now().
            return DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks / 10000;
        }

        public static long TimeJs(long time)
        {
            // Converts a Time() value to the Unix-epoch scale, so TimeJs(Time()) equals TimeJs()
            // taken at the same instant.
            return new DateTime(time * 10000).Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks / 10000;
        }

        public static void CopyImgUrl(UploadedImgInfo img)
        {
            Clipboard.SetText(img.GetUrl(false));
        }

        public static void OpenBrowserImg(string imgid)
        {
            // Fills the {imgid} placeholder of the configured view path and opens the result with
            // the shell's default handler.
            Process.Start(Constants.httpOrigin + Constants.imageViewPath.Replace("{imgid}", imgid));
        }

        public static bool OpenBrowser(string url)
        {
            // Only absolute http or https URLs are launched; anything else returns false without
            // starting a process.
            var uri = CreateHttpUri(url);
            if (uri != null)
            {
                Process.Start(uri.AbsoluteUri);
                return true;
            }
            return false;

        }

        public static bool OpenExplorer(string path)
        {
            Uri uri;
            // Uri accepts an absolute Windows path as a file URI, so both forms work; Explorer
            // opens with that item selected.
            if (!Uri.TryCreate(path, UriKind.Absolute, out uri)) return false;
            if (!uri.IsFile) return false;
            try
            {
                Process.Start("explorer.exe", "/select, " + uri.LocalPath);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs callback every time milliseconds on a Windows Forms timer, n times in all.
        /// </summary>
        public static void Delay(Action callback, int time, int n = 1, bool start = false)
        {
            _Delay(null, callback, time, n, start);
        }

        /// <summary>
        /// The Func overload also stops early as soon as callback returns true.
        /// </summary>
        public static void Delay(Func<bool> callback, int time, int n = 1, bool start = false)
        {
            _Delay(callback, null, time, n, start);
        }

        private static void _Delay(Func<bool> func, Action action, int time, int n, bool start)
        {
            // With start set, the first call happens at once and counts toward n; e.g. n = 3 gives
            // one immediate call and two timer calls. A Func returning true here means no timer is
            // created.
            if (start)
            {
                if (func != null && func()) return;
                if (action != null) action();
                n--;
                if (n <= 0) return;
            }
            var t = new System.Windows.Forms.Timer();
            t.Interval = time;
            t.Tick += (s, e) =>
            {
                // The count drops before the callback runs, so the tick that stops the timer still
                // calls the callback once.
                n--;
                if(n <= 0)
                {
                    t.Stop();
                    t.Dispose();
                }
                if (func != null && func()) {
                    t.Stop();
                    t.Dispose();
                }
                if (action != null) action();
            };
            t.Start();
        }

        public static Regex ActivatorRegex(string pattern)
        {
            // Only tagged patterns become regexes: the tag is stripped and the rest anchored with
            // ^ and $ so it must match the whole text. Empty, untagged and syntactically invalid
            // patterns all give null, which ActivateApp treats as plain-text comparison.
            if (string.IsNullOrEmpty(pattern))
            {
                return null;
            }
            if (!pattern.StartsWith(Constants.appActivatorRegexTag))
            {
                return null;
            }
            try
            {
                return new Regex("^" + pattern.Substring(Constants.appActivatorRegexTag.Length) + "$");
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
        /// <summary>
        /// Creates a "somewhat" static identifier for the machine, this is not guaranteed to actually be static or unique, but is useful for some things.
        /// </summary>
        /// <returns></returns>
        public static string SomewhatStaticMachineIdHash()
        {
            // Takes the physical address of the first interface that is up as a hex string, then
            // formats that string's hash code as eight hex digits.
            var mac = NetworkInterface.GetAllNetworkInterfaces().Where(nic => nic.OperationalStatus == OperationalStatus.Up).Select(nic => nic.GetPhysicalAddress().ToString()).FirstOrDefault();
            return string.Format("{0:X8}", mac.GetHashCode());
        }

        //enables reflecting, so that Reflect(obj, "a.b") equals obj.a.b
        public static object Reflect(object obj, string name)
        {
            // Follows public properties one name at a time; a missing property or a null partway
            // along gives null instead of throwing.
            foreach (string part in name.Split('.'))
            {
                if (obj == null) return null;
                PropertyInfo info = obj.GetType().GetProperty(part);
                if (info == null) return null;
                obj = info.GetValue(obj, null);
            }

            return obj;
        }

        public static int Area(this Rectangle rect)
        {
            return rect.Width * rect.Height;
        }

        public static int Area(this Size size)
        {
            return size.Width * size.Height;
        }

        /// <summary>
        /// Builds a closed path from four quarter arcs, clockwise from top-left, inset by half the
        /// pen width. Example: radius 8 and pen 2 give diameter 14, and the first arc starts at
        /// (0.5, 0.5) after the offset.
        /// </summary>
        public static GraphicsPath RoundedRect(Size size, float borderRadius, float penwidth)
        {
            var halfpen = penwidth / 2;
            float manualOffset = -.5f; //for some reason +- so that we properly stay within the screens area
            float diameter = borderRadius * 2 - 2 * halfpen;
            var path = new GraphicsPath();
            path.AddArc(halfpen + manualOffset, halfpen + manualOffset, diameter, diameter, 180, 90);
            path.AddArc(size.Width - diameter - halfpen + manualOffset, halfpen + manualOffset, diameter, diameter, 270, 90);
            path.AddArc(size.Width - diameter - halfpen + manualOffset, size.Height - diameter - halfpen + manualOffset, diameter, diameter, 0, 90);
            path.AddArc(halfpen + manualOffset, size.Height - diameter - halfpen + manualOffset, diameter, diameter, 90, 90);
            path.CloseFigure();
            return path;
        }

        public static System.Windows.Forms.MouseButtons GetMouseButtons()
        {
            // The high bit 0x8000 of GetAsyncKeyState means pressed. The two states are swapped
            // when SM_SWAPBUTTON is set, so the result follows the logical assignment; only Left
            // and Right are reported.
            bool swapped = WinApiPlug.GetSystemMetrics(WinApiPlug.SM_SWAPBUTTON) != 0;
            bool btn1 = (WinApiPlug.GetAsyncKeyState(Keys.LButton) & 0x8000) != 0;
            bool btn2 = (WinApiPlug.GetAsyncKeyState(Keys.RButton) & 0x8000) != 0;
            if (swapped)
            {
                bool temp = btn1;
                btn1 = btn2;
                btn2 = temp;
            }
            System.Windows.Forms.MouseButtons ret = System.Windows.Forms.MouseButtons.None;
            if (btn1) ret |= System.Windows.Forms.MouseButtons.Left;
            if (btn2) ret |= System.Windows.Forms.MouseButtons.Right;
            return ret;
        }

        public static void RunHiddenConsole(string program, string input, bool waitForExit = false)
        {
            // Starts program with no window, writes input as one line to its standard input, then
            // closes that input so the program sees end of input. Without waitForExit the method
            // returns at once, and Dispose releases only the Process object, not the running
            // program.
            var pProcess = new Process();

            pProcess.StartInfo.FileName = program;
            pProcess.StartInfo.RedirectStandardInput = true;
            // Output is only taken when it is read; an unread pipe would fill and stop the program.
            pProcess.StartInfo.RedirectStandardOutput = waitForExit;
            pProcess.StartInfo.CreateNoWindow = true;
            pProcess.StartInfo.UseShellExecute = false;
            pProcess.Start();

            pProcess.StandardInput.WriteLine(input);
            pProcess.StandardInput.Flush();
            pProcess.StandardInput.Close();
            if (waitForExit)
            {
                pProcess.StandardOutput.ReadToEnd();
                pProcess.WaitForExit();
            }
            pProcess.Dispose();
        }



        public static string RandomString(int length)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            var bytes = new byte[length];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            // Each character comes from one cryptographically random byte taken modulo 36, picking
            // from A to Z and 0 to 9.
            return new string(bytes.Select(b => chars[b % chars.Length]).ToArray());
        }

        public static async Task<string> DownloadStringAsync(Uri uri)
        {
            return await DownloadStringAsync(uri.ToString());
        }

        public static async Task<string> DownloadStringAsync(string uri)
        {
            // The await sits inside the using, so the client is disposed only after the download
            // completes.
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                return await client.DownloadStringTaskAsync(uri);
            }
        }

        public static async Task<Image> DownloadImgAsync(string url)
        {
            return await DownloadImgAsync(url, 0);
        }

        public static async Task<Image> DownloadImgAsync(string url, int maxsize)
        {
            try
            {
                using (WebResponse response = await WebRequest.Create(url).GetResponseAsync())
                {
                    // maxsize 0 skips the check. The check reads the reported Content-Length,
                    // which is -1 when unknown, so such responses pass; any failure is logged and
                    // gives null.
                    if (maxsize > 0)
                    {
                        if (response.ContentLength > maxsize)
                        {
                            throw new Exception("Image file to large, max size: " + Constants.maxImgSize + "kb.");
                        }
                    }
                    using (var stream = response.GetResponseStream())
                    {
                        // The image reads its stream for as long as it lives, so it gets a copy
                        // that outlives the response.
                        var copy = new MemoryStream();
                        stream.CopyTo(copy);
                        return Image.FromStream(copy);
                    }
                }
            }
            catch (Exception ex)
            {
                Output.Log("Error while downloading image: " + ex.Message);
                return null;
            }
        }

        public static bool IsHttpUrl(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) return false;
            if (uri.Scheme != "http" && uri.Scheme != "https") return false;
            return true;
        }

        public static System.Uri CreateHttpUri(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) return null;
            if (uri.Scheme != "http" && uri.Scheme != "https") return null;
            return uri;
        }

        public static bool IsHttp(this Uri uri)
        {
            return (uri.Scheme == "http" || uri.Scheme == "https");
        }

        public static List<T> FindChildControls<T>(Control parent) where T : Control
        {
            List<T> ret = new List<T>();

            // Depth-first: a child's descendants are added before the child itself, and parent is
            // never included.
            foreach (Control c in parent.Controls)
            {
                ret.AddRange(FindChildControls<T>(c));
                var t = c as T;
                if (t != null) ret.Add(t);
            }

            return ret;
        }

        public static bool ValidateConfigUrl(string url)
        {
            Uri u;
            if (!Uri.TryCreate(url, UriKind.Absolute, out u)) return false;
            return ValidateConfigUrl(u);
        }

        public static bool ValidateConfigUrl(Uri uri)
        {
            // Accepts only absolute http, https or file URIs whose host name type is recognised.
            if (uri.HostNameType == UriHostNameType.Unknown) return false;
            if (uri.Scheme != "http" && uri.Scheme != "https" && uri.Scheme != "file") return false;
            if (!uri.IsAbsoluteUri) return false;
            return true;
        }

        public static string GetConfigHost(Uri uri)
        {
            if (uri.IsFile)
            {
                return uri.Segments[1];
            }
            else
            {
                return uri.Host;
            }
        }

        //https://stackoverflow.com/questions/876473/is-there-a-way-to-check-if-a-file-is-in-use
        public static bool IsFileLocked(FileInfo file)
        {
            // This return true if the file is updating or doesn't exist
            FileStream stream = null;
            try
            {
                // Opening with FileShare.None fails while any other handle has the file open; the
                // stream is closed at once in finally.
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            return false;
        }

        public static System.Windows.Media.Color WpfColorFromInt(int argb)
        {
            // Unpacks 0xAARRGGBB; each byte cast keeps the low 8 bits of its shift, e.g.
            // 0x80FF0000 gives alpha 128 and red 255.
            return System.Windows.Media.Color.FromArgb(
                (byte)((argb >> 24)),
                (byte)((argb >> 16)),
                (byte)((argb >> 8)),
                (byte)((argb))
                );
        }

        public static BitmapImage BitmapToImageSource(Image img)
        {
            // The lock keeps other users that lock the same image from drawing on it while it is
            // saved.
            lock (img)
            {
                using (MemoryStream memory = new MemoryStream())
                {
                    img.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
                    memory.Position = 0;
                    BitmapImage bitmapimage = new BitmapImage();
                    bitmapimage.BeginInit();
                    bitmapimage.StreamSource = memory;
                    // OnLoad makes EndInit read the whole stream, so the memory stream can be
                    // disposed when the method returns.
                    bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapimage.EndInit();

                    return bitmapimage;
                }
            }
        }
        public static bool IsUnitScale(this SizeF size)
        {
            // True when the two deviations from 1 add up to less than 0.01; e.g. (1.004, 0.997)
            // gives 0.007.
            return Math.Abs(1 - size.Height) + Math.Abs(1 - size.Width) < 0.01;
        }
    }

    public class GlobalMouseHandler : IMessageFilter
    {
        public event Action TheMouseMoved;
        public bool PreFilterMessage(ref Message m)
        {
            // 0x0200 is WM_MOUSEMOVE; returning false lets each message go on to its normal
            // target, so the filter only observes.
            if (m.Msg == 0x0200 && TheMouseMoved != null) TheMouseMoved();
            return false;
        }
    }
}
