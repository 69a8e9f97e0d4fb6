/*
 * Region formats png, jpeg, bmp and raw; an unset value is png.
 */
namespace Velrorel.Alt1.HttpApi
{
    public enum GetRegionFormat
    {
        png, jpeg, bmp, raw
    }
}
