/*
 * The small question mark beside a setting; forms give it its text through a ToolTip.
 */
namespace Velrorel.Alt1
{
    class HelpIcon : RequiredIcon
    {
        public HelpIcon()
        {
            BackgroundImage = Properties.Resources.helpicon;
        }
    }
}
