/*
 * A label that keeps its width and sets its height to fit its wrapped text whenever it is resized
 * or its text changes. FitSize caps the width through MaximumSize so that PreferredHeight measures
 * the text wrapped at that width, then removes the cap.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velrorel.Alt1.customControls
{
    class WrapLabel:Label
    {
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            FitSize();
        }
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitSize();
        }
        /// <summary>
        /// Setting Height and MaximumSize raises resize events that call FitSize again; this flag
        /// stops that re-entry.
        /// </summary>
        private bool _inVerticalFit;
        private void FitSize()
        {
            if (!_inVerticalFit)
            {
                _inVerticalFit = true;
                this.MaximumSize = new Size(this.Width, 0);
                this.Height = this.PreferredHeight;                
                this.MaximumSize = new Size(0, 0);
                _inVerticalFit = false;
            }
        }
         
    }
}
