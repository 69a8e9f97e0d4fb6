/*
 * Two image types, rs and dekstop; an unset value is rs.
 */
namespace Velrorel.Alt1.BoundObject
{
    public enum BoundImageType
    {
        rs, dekstop
    }
}
