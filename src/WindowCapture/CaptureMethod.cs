/*
 * Capture methods and DPI modes; an unset value of either is None.
 */
namespace Velrorel.Alt1.WindowCapture
{
    public enum CaptureMethod
    {
        None, Desktop, DirectX, OpenGL, Alt1Gl
    }

    public enum CaptureDPIMode
    {
        None, Scaled, NotScaled, Unknown
    }
}
