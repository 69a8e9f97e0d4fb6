/*
 * An image bound to an app window under an id, so the app can read its pixels later through the
 * alt1api. area is the part of the game client it shows, in client coordinates. Ids start at 2,
 * since 1 is the window's slot for its last capture.
 */
using System.Drawing;
using System.Threading;

namespace Velrorel.Alt1.BoundObject
{
    public class BoundImage
    {
        static int lastId = 1;

        public int id;
        public ImageBuffer buffer;
        public Rectangle area;

        public BoundImage(ImageBuffer buffer, Rectangle area)
        {
            id = Interlocked.Increment(ref lastId);
            this.buffer = buffer;
            this.area = area;
        }
    }
}
