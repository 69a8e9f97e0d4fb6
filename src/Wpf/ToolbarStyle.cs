/*
 * Three toolbar styles, None, Transparent and Opaque; an unset value is None.
 */
namespace Velrorel.Alt1.Wpf
{
    public enum ToolbarStyle
    {
        None,
        Transparent,
        Opaque
    }
}
