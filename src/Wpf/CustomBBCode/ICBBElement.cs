/*
 * Contract for an element that reports its tag string and its WPF UIElement.
 */
namespace Velrorel.Alt1.Wpf.CustomBBCode
{
    interface ICBBElement
    {
        string GetTag();

        System.Windows.UIElement GetEl();
    }
}
