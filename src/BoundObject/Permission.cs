/*
 * Each permission uses its own bit, so permissions combine with bitwise OR; None is zero.
 * nativeEvents is held by every window: events that need no app permission carry it.
 */
namespace Velrorel.Alt1.BoundObject
{
    public enum Permission
    {
        None = 0,
        Installed = 1 << 0,
        Gamestate = 1 << 1,
        Pixel = 1 << 2,
        Overlay = 1 << 3,
        GLApi = 1 << 4,
        Settings = 1 << 5,
        nativeEvents = 1 << 6
    }
}
