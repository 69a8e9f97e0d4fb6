/*
 * Contract for an element that takes its content as one string.
 */
namespace Velrorel.Alt1.Wpf.CustomBBCode
{
    interface ICBBEndNode
    {
        void SetContent(string str);
    }
}
