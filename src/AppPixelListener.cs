/*
 * Plain record of a pixel listener: its type, owning NisBrowser, callback name and x, y, w, h
 * area.
 */
using System.Windows.Forms;


namespace Velrorel.Alt1
{
    public class AppPixelListener
    {
        public string type;
        public NisBrowser owner;
        public string callback;
        public int x, y;
        public int w, h;

    }
}
