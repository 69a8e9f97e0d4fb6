/*
 * Finds a game client's right-click menu near the cursor by locating a reference "choose option"
 * image in a screen capture and scanning outward for the menu's edges. When a menu is found, it
 * sets a cut-out rectangle on every linked app window, fires a menu-detected event to scripts, and
 * then polls the cursor for up to ten seconds. Cut-outs are cleared when no menu is found or the
 * cursor leaves the menu. ClearTrans always runs its work on the main thread.
 */
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
    class RightclickDetect
    {
        public static void ClearTrans(RsInstance instance)
        {
            // Window regions are only changed on the main thread, so calls from other threads
            // re-post themselves through the dispatcher and return straight away.
            if (Thread.CurrentThread.ManagedThreadId != Program.mainThread.ManagedThreadId)
            {
                Program.dispatcher.BeginInvoke(new Action<RsInstance>(ClearTrans), instance);
                return;
            }

            foreach (var w in Program.context.nisWindows)
            {
                // SetRegion is called only for windows that actually had a cut-out.
                if (w.transRect != Rectangle.Empty)
                {
                    w.transRect = Rectangle.Empty;
                    w.SetRegion();
                }
            }
        }
        public static async void CheckRightclick(RsInstance instance)
        {
            var mpos = Cursor.Position;
            var relMpos = instance.ScreenToClient(mpos);
            // The capture starts 200 px left of and 100 px above the cursor. initclientpos holds
            // the cursor's position inside the capture.
            var initclientpos = new Point(200, 100);
            var initcrop = new Rectangle(relMpos.X - initclientpos.X, relMpos.Y - initclientpos.Y, 400, 800);

            var clientrect = WinApiPlug.GetClientRect(instance.hwnd);
            int clientwidth = (int)(clientrect.Width / instance.windowScale.Width);
            int clientheight = (int)(clientrect.Height / instance.windowScale.Height);

            // The crop is clamped to the client before capturing. For example, with the cursor at
            // client (150,60) and a client height of 600, the crop starts as (-50,-40,400,800).
            // The bottom clamp gives height 640. The X clamp gives width 350 and a cursor offset
            // of 150. The Y clamp gives height 600 and a cursor offset of 60.
            if (initcrop.Bottom > clientheight)
            {
                initcrop.Height = clientheight - initcrop.Y;
            }
            if (initcrop.X < 0)
            {
                initcrop.Width += initcrop.X;
                initclientpos.X += initcrop.X;
                initcrop.X = 0;
            }
            if (initcrop.Y < 0)
            {
                initcrop.Height += initcrop.Y;
                initclientpos.Y += initcrop.Y;
                initcrop.Y = 0;
            }

            var img = instance.capturer.CaptureArea(initcrop);

            var menuarea = DetectContextMenu(img, initclientpos.X, initclientpos.Y);

            if (menuarea.IsEmpty)
            {
                ClearTrans(instance);
                return;
            }
            // The detected area is relative to the capture, so it is shifted back into client
            // coordinates.
            menuarea.Offset(initcrop.Location);

            var onScreen = instance.ClientRectToScreen(menuarea);

            foreach (var w in Program.context.allAppWindows)
            {
                if (w.linkedRs == instance)
                {
                    var r2 = onScreen;
                    r2.Intersect(w.Bounds);
                    // Each window gets only its own overlap with the menu, converted to
                    // window-relative coordinates.
                    if (r2 != Rectangle.Empty)
                    {
                        r2.X -= w.Left;
                        r2.Y -= w.Top;
                        w.transRect = r2;
                        w.SetRegion();
                    }
                }
            }
            JsEventForwarder.DoEvent(new JsEventMenuDetected(menuarea, img, initcrop), "", null, instance, null);
            for (var i = 0; i < 100; i++)
            {//using max execution up to 10secs, 100iterations
                await Task.Delay(100);
                // The menu is widened by MENU_REDETECT_WIDTH/HEIGHT on each side, with small extra
                // adjustments at the right and bottom. Leaving that area clears the cut-outs.
                // Staying inside for all 100 polls leaves them in place.
                if (
                    //clear if cursor out of bounds
                    !Rectangle.FromLTRB(onScreen.X - MENU_REDETECT_WIDTH, onScreen.Y - MENU_REDETECT_HEIGHT, onScreen.Right + MENU_REDETECT_WIDTH + 1, onScreen.Bottom + MENU_REDETECT_HEIGHT - 2).Contains(Cursor.Position)
                    )
                {
                    ClearTrans(instance);
                    return;
                }
            }
        }

        private static ImageBuffer chooseoptpixels = ScreenReader.BitmapToByteArray(Properties.Resources.chooseopt);
        public const int MENU_REDETECT_WIDTH = 11;//if the mouse gets outside these bounds, we will re-search for a right-click menu, this is for accuracy when moving the mouse from the old position to a new right-click
        public const int MENU_REDETECT_HEIGHT = 11;
        /// <summary>
        /// Steps from (sx,sy) by (dx,dy) looking for the colors as a consecutive run. On a
        /// mismatch, it rewinds so the next try starts one step after where the partial match
        /// began. Returns the last matched pixel, or Point.Empty.
        /// </summary>
        private static Point FindPixelset(ImageBuffer buf, int sx, int sy, int dx, int dy, int maxsteps, int maxd, Color[] colors)
        {
            int ci = 0;
            for (var i = 0; i < maxsteps; i++)
            {
                var x = sx + i * dx;
                var y = sy + i * dy;
                var c = buf.GetPixel(x, y);
                if (ScreenReader.Coldif(c, colors[ci]) < maxd)
                {
                    ci++;
                }
                else
                {
                    i -= ci;
                    ci = 0;
                }

                if (ci == colors.Length) return new Point(x, y);
            }
            return Point.Empty;
        }
        /// <summary>
        /// Moves row by row in direction dy, checking the colors as a horizontal run starting at
        /// start.X. Returns the last row where every color matched. If it runs off the buffer, it
        /// returns the out-of-range row, -1 or height.
        /// </summary>
        public static int FollowBorder(ImageBuffer buffer, Point start, int dy, int maxd, Color[] colors)
        {
            var y = start.Y;
            for (; y >= 0 && y < buffer.height; y += dy)
            {
                for (int i = 0; i < colors.Length; i++)
                {
                    var c = buffer.GetPixel(start.X + i, y);
                    if (ScreenReader.Coldif(c, colors[i]) > maxd)
                    {
                        return y - dy;
                    }
                }
            }
            return y;
        }

        public static Rectangle DetectContextMenu(ImageBuffer buffer, int x, int y)
        {
            if (buffer == null) return Rectangle.Empty;

            //find "choose option" text, if it's not there assume we didn't open a menu (either because the user clicked an existing menu away, or there isn't a valid action under the cursor)
            var chooseopt = ScreenReader.FindSubImg(buffer, chooseoptpixels, Rectangle.FromLTRB(Math.Max(0, x - 200), Math.Max(0, y - 25), x + chooseoptpixels.width, y + 20 + chooseoptpixels.height));

            if (chooseopt.Count == 0) return Rectangle.Empty;

            var chooseoptpt = chooseopt[0];

            // The origin is set 3 px up and left of the matched text. Width and height of -1 mark
            // "not found yet".
            var result = new Rectangle(chooseoptpt.X - 3, chooseoptpt.Y - 3, -1, -1);



            var minheight = 20;//find the the white border below "choose option"
            // Scans down the origin column from at least 20 px below it. The first pixel with a
            // red channel under 110 sets the height.
            for (var i = result.Y + minheight; i < buffer.height; i++)
            {
                var c = buffer.GetPixel(result.X, i);
                if (c.R < 110)
                {
                    result.Height = i - result.Y;
                    break;
                }
            }

            var minwidth = 80;//find the the white border to the right of "choose option"
            for (var i = result.X + minwidth; i < buffer.width; i++)
            {
                var c = buffer.GetPixel(i, result.Y);
                if (c.R < 110)
                {
                    result.Width = i - result.X;
                    break;
                }
            }
            // A missing bottom edge falls back to the buffer's bottom, but a missing right edge
            // rejects the menu.
            if (result.Height == -1) result.Height = buffer.height - result.Y;

            if (result.Width == -1)
            {
                return Rectangle.Empty;
            }
            return result;
        }
    }
}
