/*
 * How the top of an app window is drawn: Normal with a thin drag border, WithTitle with a title
 * bar, OnlyApp and TransparentWithButtons without one. Invalid leaves the layout as it is.
 */
namespace Velrorel.Alt1
{
    public enum NisWindowLayout
    {
        Invalid, Normal, WithTitle, OnlyApp, TransparentWithButtons
    }
}
