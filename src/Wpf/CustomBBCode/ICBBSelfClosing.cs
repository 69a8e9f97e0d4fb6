/*
 * Marks an element that has no content and no closing tag; it goes into its parent as soon as its
 * opening tag is read.
 */
namespace Velrorel.Alt1.Wpf.CustomBBCode
{
    interface ICBBSelfClosing
    {
    }
}
