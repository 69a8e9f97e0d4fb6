/*
 * Four command states, normal plus three frozen variants; an unset value is normal.
 */
namespace Velrorel.Alt1.overlay
{
    public enum CommandState
    {
        normal, frozen, frozenCreated, frozenDeleted
    }
}
