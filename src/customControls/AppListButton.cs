/*
 * A ListButton that can show a close icon at its right edge. A click inside that icon raises
 * CloseClicked instead of the normal click. The icon's hit area is worked out during painting, so
 * it matches the last painted size and is tested against the hoverpos tracked by ListButton.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace Velrorel.Alt1.customControls
{
    class AppListButton : ListButton
    {
        private bool _showCloseButton;

        public bool showCloseButton
        {
            get
            {
                return _showCloseButton;
            }

            set
            {
                this._showCloseButton = value;
                // The hand cursor is only set while painting the icon, so it is reset here when
                // the icon is toggled.
                Cursor = Cursors.Default;
                Invalidate();
            }
        }

        /// <summary>
        /// Only set in OnPaint; before the first paint with the icon shown it is an empty
        /// rectangle.
        /// </summary>
        Rectangle closeButtonArea;

        public event Action<AppListButton> CloseClicked;
        public AppListButton()
        {
            showCloseButton = false;
        }

        protected override void OnClick(EventArgs e)
        {
            if (showCloseButton && closeButtonArea.Contains(this.hoverpos))
            {
                this.CloseClicked(this);
                return;
            }
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            if (showCloseButton)
            {
                // A square of 3/4 the height, inset 1/8 of the height from the top and right; at
                // height 24 it is 18 px wide at x = Width - 21, y = 3.
                var size = this.Height * 3 / 4;
                closeButtonArea = new Rectangle(this.Width - size - this.Height / 8, this.Height / 8, size, size);
                g.DrawImage(Properties.Resources.closeicon, closeButtonArea);
                if (closeButtonArea.Contains(hoverpos)) Cursor = Cursors.Hand;
                else Cursor = Cursors.Default;
            }
        }
    }
}
