/*
 * Marks a window that hosts an app page: the fields its page works with (tooltip, overlay groups)
 * sit on the window itself.
 */
namespace Velrorel.Alt1
{
    public interface IAlt1BrowserWindow
    {
    }
}
