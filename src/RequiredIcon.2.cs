using System.Drawing;
using System.Windows.Forms;

namespace Velrorel.Alt1
{

    class RequiredIcon : Panel
    {
        public string hoverText { get; set; }
        public string hoverTitle { get; set; }
        public int hoverWidth { get; set; }

        public RequiredIcon()
        {
            BackgroundImage = Properties.Resources.required;
            BackColor = Color.Transparent;
            hoverWidth = 200;
            this.Width = 16;
            this.Height = 16;
            BackgroundImageLayout = ImageLayout.Zoom;
        }
    }
}
