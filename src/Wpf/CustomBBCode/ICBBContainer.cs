/*
 * Contract for an element that accepts WPF UIElement children one at a time.
 */
namespace Velrorel.Alt1.Wpf.CustomBBCode
{
    interface ICBBContainer
    {
        void AddChild(System.Windows.UIElement child);
    }
}
