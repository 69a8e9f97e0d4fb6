/*
 * Tests screen reading. Chat OCR and colour detection are checked on text rendered from the chat
 * font's own glyph data, alongside image search, unblending and context-menu detection. Against
 * the live client it checks capture, the Alt1 hotkey reading text under the cursor, cutting app
 * windows around a right-click menu, and timed overlays. GameClientFixture starts one client
 * process for the whole class through IClassFixture, and every test shares its RsInstance.
 * Buffer-only tests build images with Draw and never touch the client. Tests that read the screen
 * first call Uncover, so app windows don't hide the pixels being read.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Velrorel.Alt1;
using Velrorel.Alt1.BoundObject;
using Xunit;
using static Alt1.Tests.TestProgram;

namespace Alt1.Tests
{
    /// <summary>
    /// Runs the game client stand-in (built by run.sh into bin/gameclient) while a class's tests
    /// run, and waits until the program links it.
    /// </summary>
    public class GameClientFixture : IDisposable
    {
        /// <summary>
        /// The root is five folders above the test assembly's folder.
        /// </summary>
        public static readonly string root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(GameClientFixture).Assembly.Location), "../../../../.."));
        public static readonly string exe = Path.Combine(root, "bin/gameclient/GameClient.exe"), res = Path.Combine(root, "src/Resources");
        readonly Process process;
        public RsInstance rs;

        public GameClientFixture()
        {
            Start();
            // The paths are quoted so that spaces in them survive as single arguments.
            process = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" --resources \"{res}\"") { UseShellExecute = false });
            Assert.True(WaitFor(() => (rs = RsInstance.instances.Values.FirstOrDefault(i => i.pid == process.Id)) != null, 30000), "game client not found");
        }

        public void Dispose()
        {
            // Runs once, after all of the class's tests.
            process.Kill();
        }
    }

    public class ReaderTests : IClassFixture<GameClientFixture>
    {
        readonly RsInstance rs;

        public ReaderTests(GameClientFixture client)
        {
            rs = client.rs;
        }

        /// <summary>Text drawn from the chat font's glyphs as the client draws it: a black shadow one pixel down and right, then the colour.</summary>
        static ImageBuffer Draw(string text, Color col, int x, int baseline)
        {
            var font = OCR.chatfont;
            var buf = new ImageBuffer(500, 40, 4);
            // Sets every alpha byte, at offset 3 of each pixel, to 255 and leaves the colour bytes
            // at zero, giving an opaque black background.
            for (int i = 0; i < buf.data.Length; i += 4) buf.data[i + 3] = 255;
            foreach (var ch in text)
            {
                // Characters without a glyph, such as a space, leave c null: nothing is drawn and
                // x moves on by spacewidth.
                var c = font.chars.Find(q => q.chr == ch.ToString());
                // s = 1 draws the shadow first and s = 0 then draws the colour over it; the c !=
                // null condition skips both passes for missing glyphs.
                for (int s = 1; s >= 0 && c != null; s--)
                {
                    for (int i = 0; i < c.alpha.Length; i++)
                    {
                        // Glyph alpha is stored in rows of c.width values, so index i is column i
                        // % width and row i / width; with width 6, i = 14 is column 2, row 2. The
                        // top row sits basey above the baseline, and s adds the shadow's offset.
                        int a = c.alpha[i], o = buf.PixelOffset(x + i % c.width + s, baseline - font.basey + i / c.width + s);
                        var ink = s == 1 ? Color.Black : col;
                        // Each channel is blended as old × (255 − a) + ink × a over 255, in B, G,
                        // R byte order; a = 128 over black with ink 255 gives 128.
                        buf.data[o] = (byte)((buf.data[o] * (255 - a) + ink.B * a) / 255);
                        buf.data[o + 1] = (byte)((buf.data[o + 1] * (255 - a) + ink.G * a) / 255);
                        buf.data[o + 2] = (byte)((buf.data[o + 2] * (255 - a) + ink.R * a) / 255);
                    }
                }
                // The next glyph starts right after this one's width, with no extra gap.
                x += c == null ? font.spacewidth : c.width;
            }
            return buf;
        }

        [Theory]
        [InlineData("The quick brown fox jumps over the lazy dog. 0123456789")]
        [InlineData("[12:05] Bob: \"Hi!\" (a+b=c) #1 & 50% @ you; ok? {x_y}")]
        public void OcrReadsALineDrawnFromTheFontData(string text)
        {
            var col = OCR.fontcolors[2];
            var buf = Draw(text, col, 5, 20);
            // ReadChatLine is given the same x and baseline the text was drawn at, while ReadChat
            // only gets the point (100, 16) inside the line and must locate the line itself.
            Assert.Equal(text, OCR.ReadChatLine(buf, col, OCR.chatfont, 5, 20).str);
            Assert.Equal(text, OCR.ReadChat(buf, col, OCR.chatfont, 100, 16).str);
        }

        [Fact]
        public void OcrReadsTextOnlyInItsOwnColour()
        {
            foreach (var col in OCR.fontcolors)
            {
                var buf = Draw("Welcome", col, 5, 20);
                double score;
                // The rectangle covers rows 10–21, around the baseline at 20.
                Assert.Equal(col, OCR.GetChatColor(buf, new Rectangle(0, 10, 60, 12), out score, OCR.fontcolors));
                Assert.Equal(col, OCR.GetChatColor(buf, 20, 16));
                foreach (var other in OCR.fontcolors.Where(c => c != col))
                {
                    // Reading the same pixels in any other font colour must give an empty string.
                    Assert.Equal("", OCR.ReadChatLine(buf, other, OCR.chatfont, 5, 20).str);
                }
            }
        }

        [Fact]
        public void OcrFindsNothingInAnEmptyArea()
        {
            // Drawing nothing leaves the buffer entirely black.
            var buf = Draw("", Color.White, 5, 20);
            double score;
            OCR.GetChatColor(buf, new Rectangle(0, 0, 100, 40), out score, OCR.fontcolors);
            Assert.Equal(0, score);
            Assert.Null(OCR.ReadChat(buf, Color.White, OCR.chatfont, 50, 16));
            Assert.Null(OCR.RightclickReadCursor(buf, 50, 16));
        }

        [Fact]
        public void ImageSearchFindsTheHeaderWhereItIs()
        {
            var needle = ScreenReader.BitmapToByteArray(Velrorel.Alt1.Properties.Resources.chooseopt);
            var buf = Draw("Choose Option", Color.White, 5, 20);
            // Switches off the config's CPU vector acceleration flag for these searches; the
            // finally block turns it back off so later tests keep the default.
            Config.current.disableCpuVectorAccelleration = true;
            try
            {
                // The drawn words "Choose Option" must not match the header image.
                Assert.Empty(ScreenReader.FindSubImg(buf, needle));
                buf.DrawBuffer(needle, 137, 9);
                // After the image is copied in at (137, 9), exactly one hit is found, at that
                // point.
                Assert.Equal(new[] { new Point(137, 9) }, ScreenReader.FindSubImg(buf, needle));
            }
            finally
            {
                Config.current.disableCpuVectorAccelleration = false;
            }
        }

        [Fact]
        public void UnblendOfARegionHoldsJustThatRegion()
        {
            var col = OCR.fontcolors[2];
            var buf = Draw("Welcome", col, 5, 20);
            var rect = new Rectangle(4, 8, 40, 16);
            // The result is as big as the rectangle, and its pixel (x, y) comes from source pixel
            // (4 + x, 8 + y).
            var part = ScreenReader.UnblendBuffer(buf, col, rect);
            Assert.Equal(new Size(40, 16), new Size(part.width, part.height));
            for (int y = 0; y < rect.Height; y++)
            {
                for (int x = 0; x < rect.Width; x++)
                {
                    var src = buf.GetPixel(rect.X + x, rect.Y + y);
                    // Byte 1 of each output pixel is compared with element 1 of Unblend for the
                    // matching source pixel.
                    Assert.Equal(ScreenReader.Unblend(src.R, src.G, src.B, col)[1], part.data[part.PixelOffset(x, y) + 1]);
                }
            }
        }

        [Fact]
        public void HeaderWithoutARightBorderIsNoMenu()
        {
            var needle = ScreenReader.BitmapToByteArray(Velrorel.Alt1.Properties.Resources.chooseopt);
            var buf = new ImageBuffer(300, 100, 4);
            // Every byte is set to 255, giving an opaque white image.
            for (int i = 0; i < buf.data.Length; i++) buf.data[i] = 255;
            buf.DrawBuffer(needle, 20, 10);
            // The point (40, 15) lies on the header drawn at (20, 10), but without a menu border
            // around it no menu is reported.
            Assert.Equal(Rectangle.Empty, RightclickDetect.DetectContextMenu(buf, 40, 15));
        }

        /// <summary>Closes the app windows, which lie over the client, and brings the client to the front.</summary>
        void Uncover()
        {
            OnMain(() => Program.context.allAppWindows.ToList().ForEach(w => w.Close()));
            Assert.True(WaitFor(() => !Program.context.allAppWindows.Any()));
            OnMain(() => WinApiPlug.SetForegroundWindow(rs.hwnd));
            // A fixed pause after bringing the client forward and before anything is read from the
            // screen.
            Thread.Sleep(300);
        }

        [Fact]
        public void CaptureOfTheClientMatchesItsPicture()
        {
            Uncover();
            var img = rs.capturer.CaptureFull();
            // Calls the client assembly's static Picture method through reflection with the
            // resources folder, to get the frame the client is expected to show.
            var picture = (Bitmap)Assembly.LoadFrom(GameClientFixture.exe).GetType("GameClient.Program").GetMethod("Picture").Invoke(null, new object[] { GameClientFixture.res });
            var expected = ScreenReader.BitmapToByteArray(picture);
            Assert.Equal(new Size(expected.width, expected.height), new Size(img.width, img.height));
            int differ = 0;
            for (int y = 0; y < img.height; y++)
            {
                for (int x = 0; x < img.width; x++)
                {
                    // Every pixel's ARGB must match, and the count of differences must be 0.
                    if (img.GetPixel(x, y).ToArgb() != expected.GetPixel(x, y).ToArgb()) differ++;
                }
            }
            Assert.Equal(0, differ);
            // The point (520, 225) lies 50 right of the menu's left edge and 5 below its top.
            Assert.Equal(new Rectangle(470, 220, 190, 90), RightclickDetect.DetectContextMenu(img, 520, 225));
        }

        /// <summary>A new config, with the Clock app open and allowed to read the game.</summary>
        NisBrowser OpenClock()
        {
            Uncover();
            NewConfig();
            var clock = Config.current.bookmarks.Find(a => a.appName == "Clock");
            OnMain(() =>
            {
                // Gamestate is granted on the clock's host before the window opens, so the window
                // can read the game.
                clock.GetHostConfig().SetPermission(Permission.Gamestate, true);
                return NisBrowser.OpenApp(clock, rs);
            });
            // Waits until the page can run scripts, so the events the tests send can reach it.
            Assert.True(WaitFor(() => Program.context.appWindows(clock).Any(w => w.webview.CanExecuteJavascriptInMainFrame)));
            return Program.context.appWindows(clock).First();
        }

        /// <summary>
        /// Places a pinned app window over the client area through its dock region, as a move by
        /// hand leaves it (the window goes back to that region whenever the client's window
        /// changes), and waits until it is there.
        /// </summary>
        void Place(NisBrowser w, Rectangle client)
        {
            // The dock offsets are client coordinates measured from the north-west corner.
            w.SetDockRegion(new DockedRegion { Left = client.X, Top = client.Y, Width = client.Width, Height = client.Height, dock = DockSides.NW });
            // The window counts as placed once its bounds equal the client rectangle converted to
            // screen coordinates.
            Assert.True(WaitFor(() => w.Bounds == rs.ClientRectToScreen(client)));
        }

        void PressAlt1(Point client)
        {
            // Moves the real cursor to the client point in screen coordinates.
            Cursor.Position = rs.ClientToScreen(client);
            // A short pause after moving the cursor, before the hotkey is handled.
            Thread.Sleep(250);
            // Calls the hotkey handler directly with hotkey1's keys instead of pressing a real
            // key.
            OnMain(() => HotkeyActivator.HotkeyPressed(null, new HotKeyEventArgs((Keys)Config.current.hotkey1)));
        }

        [Fact]
        public void Alt1ReadsTheLineUnderTheCursorForAppsAndActivators()
        {
            var clock = OpenClock();
            var notes = Config.current.bookmarks.Find(a => a.appName == "Notes");
            // A plain-text activator on Notes, matched by the third press below.
            notes.activatorObjects.Add(new AppActivator { activator = "Alice has logged in." });
            // The clock's window spans client area (860, 60) to (1060, 140), away from every
            // pressed point.
            Place(clock, new Rectangle(860, 60, 200, 80));

            PressAlt1(new Point(30, 534));
            Assert.True(WaitFor(() => clock.webview.ExecutedScripts.Any(s => s.Contains("alt1pressed") && s.Contains("\"Welcome to the game.\""))));
            // (520, 263) lies inside the menu at (470, 220, 190, 90), on the "Talk to Hans"
            // option.
            PressAlt1(new Point(520, 263));
            Assert.True(WaitFor(() => clock.webview.ExecutedScripts.Any(s => s.Contains("alt1pressed") && s.Contains("\"Talk to Hans\""))));
            // Neither of the first two presses has opened Notes.
            Assert.False(Program.context.appWindows(notes).Any());
            PressAlt1(new Point(30, 562));
            Assert.True(WaitFor(() => Program.context.appWindows(notes).Any()));
        }

        [Fact]
        public void RightclickDetectCutsAppWindowsAroundTheMenu()
        {
            var clock = OpenClock();
            var menu = rs.ClientRectToScreen(new Rectangle(470, 220, 190, 90));
            // The window covers x 570–770 and y 260–360, while the menu covers x 470–660 and y
            // 220–310. Their overlap is 90 × 50 at the window's top-left corner, which gives the
            // transRect (0, 0, 90, 50) expected below.
            Place(clock, new Rectangle(570, 260, 200, 100));
            // The client paints the menu again where the window was.
            Assert.True(WaitFor(() => RightclickDetect.DetectContextMenu(rs.capturer.CaptureFull(), 520, 225).Height == 90));
            // 40 right of and 5 below the menu's top-left, on its header.
            Cursor.Position = new Point(menu.X + 40, menu.Y + 5);
            RightclickDetect.CheckRightclick(rs);
            Assert.True(WaitFor(() => clock.transRect == new Rectangle(0, 0, 90, 50)));
            Assert.Contains(clock.webview.ExecutedScripts, s => s.Contains("menudetected"));
            Cursor.Position = new Point(menu.X - 100, menu.Y);
            // With the cursor 100 pixels left of the menu, the cut is cleared.
            Assert.True(WaitFor(() => clock.transRect.IsEmpty));
        }

        static bool Shows(Rectangle screen, Color col)
        {
            // Captures just the 1×1 pixel at the rectangle's top-left corner.
            using (var bmp = ScreenReader.GetDisplayRegion(new Rectangle(screen.Location, new Size(1, 1))))
            {
                return bmp.GetPixel(0, 0).ToArgb() == col.ToArgb();
            }
        }

        [Fact]
        public void OverlayShowsARectangleUntilItsTimeIsUp()
        {
            var rect = new Rectangle(1000, 800, 60, 30);
            // A red rectangle at screen (1000, 800), 60 × 30 with line width 4, that lasts 1500
            // ms.
            OnMain(() => rs.highlightOld.DrawRectangle(rect, Color.Red, 4, itime: 1500));
            Assert.True(WaitFor(() => Shows(rect, Color.Red), 1000));
            // Within 3 seconds the command list must be empty and the pixel no longer red.
            Assert.True(WaitFor(() => rs.highlight.commands.Count == 0 && !Shows(rect, Color.Red), 3000));
        }
    }
}
