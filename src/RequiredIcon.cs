/*
 * A 16 by 16 transparent panel that shows the "required" image and stores the hover text, title
 * and width for other code to use; hoverWidth starts at 200.
 */
using System.Drawing;
using System.Windows.Forms;
namespace Velrorel.Alt1
{
    class RequiredIcon : Panel
    {
        /// <summary> Text shown under the hover window </summary>
        public string hoverText { get; set; }
        /// <summary> Title shown on the hover window </summary>
        public string hoverTitle { get; set; }
        /// <summary> Width of the hover window, text wont wrap </summary>
        public int hoverWidth { get; set; }

        public RequiredIcon()
        {
            BackgroundImage = Properties.Resources.required;
            BackColor = Color.Transparent;
            hoverWidth = 200;
            Width = 16;
            Height = 16;
            // Zoom scales the image to fit the 16 pixel box while keeping its aspect ratio.
            BackgroundImageLayout = ImageLayout.Zoom;
        }
    }
}
