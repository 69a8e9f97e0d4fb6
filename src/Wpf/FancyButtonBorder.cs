/*
 * Gives a Border a soft grey radial glow that shows while the mouse is over it and drifts after
 * the cursor. It also raises Click when a press and a release both land on it. The brush is built
 * once, put into Background on enter and cleared on leave, and every mouse move re-centres it
 * through SetGradientPos.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Velrorel.Alt1.Wpf
{
	public class FancyButtonBorder : Border
	{
		public GradientBrush brush;

		public event Action<MouseButtonEventArgs> Click;

		Point lastpos = new Point(0, 0);

		public FancyButtonBorder()
		{
			brush = new RadialGradientBrush();
			brush.GradientStops.Add(new GradientStop(Color.FromArgb(200, 190, 190, 190), 0));
			brush.GradientStops.Add(new GradientStop(Color.FromArgb(120, 190, 190, 190), 1));
			brush.MappingMode = BrushMappingMode.Absolute;
			MouseEnter += (s, e) =>
			{
				Background = brush;
			};
			MouseLeave += (s, e) =>
			{
				Background = null;
			};
			MouseMove += FancyButtonBorder_MouseMove;
			bool mousedown = false;
			MouseDown += (s, e) => { mousedown = true; };
			MouseUp += (s, e) =>
			{
				if (mousedown) { Click?.Invoke(e); }
				mousedown = false;
			};
			


		}
		
		private void FancyButtonBorder_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
		{
			var pos = e.GetPosition(this);
			SetGradientPos(pos);
		}


		private void SetGradientPos(Point pos)
		{
			double cx = ActualWidth / 2;
			double cy = ActualHeight / 2;
			// Shrinks the cursor's offset from the centre to 30% so the glow only leans toward the
			// pointer. On a 100x40 border with the cursor at (90,20), the centre lands at (62,20)
			// and the radius is max(50,20)*0.8 = 40.
			pos.X = cx + (pos.X - cx) * 0.3;
			pos.Y = cy + (pos.Y - cy) * 0.3;
			double radius = Math.Max(cx, cy) * 0.8;
			brush.SetCurrentValue(RadialGradientBrush.CenterProperty, pos);
			brush.SetCurrentValue(RadialGradientBrush.GradientOriginProperty, pos);
			brush.SetCurrentValue(RadialGradientBrush.RadiusXProperty, radius);
			brush.SetCurrentValue(RadialGradientBrush.RadiusYProperty, radius);
			InvalidateProperty(Border.BackgroundProperty);
			InvalidateVisual();
		}
	}
}
