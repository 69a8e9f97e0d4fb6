/*
 * How an app window is drawn: Normal has a thin drag border on top, WithTitle a title bar;
 * Invalid leaves the layout as it is. OnlyApp and TransparentWithButtons are the settings' choice
 * for windows without a title bar.
 */
namespace Velrorel.Alt1
{
    public enum NisWindowLayout
    {
        Invalid, Normal, WithTitle, OnlyApp, TransparentWithButtons
    }
}
