/*
 * A thin vertical divider, one pixel wide with two pixels of margin on each side. It is filled
 * solid grey over its full height and snapped to device pixels.
 */
using System.Windows;
using System.Windows.Media;

namespace Velrorel.Alt1.Wpf
{
	class ToolbarSpacer : FrameworkElement
	{
		public ToolbarSpacer()
		{
			Margin = new Thickness(2, 0, 2, 0);
			Width = 1;
			SnapsToDevicePixels = true;
		}
		protected override void OnRender(DrawingContext drawingContext)
		{
			drawingContext.DrawRectangle(new SolidColorBrush(Color.FromArgb(255, 150, 150, 150)), null, new Rect(0, 0, ActualWidth, ActualHeight));
		}
	}
}
