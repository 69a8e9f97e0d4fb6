/*
 * An icon button Border with an IsActive toggle that sets both the glow colours and the resting
 * background. Changing IsActive rebuilds the gradient stops and reapplies the unhovered
 * background, which is a solid tint when active and nothing otherwise. Hovering swaps in the
 * radial brush, which follows the cursor. A press followed by a release on the element raises
 * Click.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Velrorel.Alt1.Wpf
{
	public class FancyIconButtonBorder : Border
	{
		public static readonly DependencyProperty IsActiveProperty =
			DependencyProperty.Register(nameof(IsActive), typeof(bool), typeof(FancyIconButtonBorder), new PropertyMetadata(false, OnIsActiveChanged));

		public bool IsActive
		{
			get => (bool)GetValue(IsActiveProperty);
			set => SetValue(IsActiveProperty, value);
		}

		private static void OnIsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = (FancyIconButtonBorder)d;
			control.UpdateBrush();
			// Always passes false, even when the pointer is over the button, so toggling IsActive
			// while hovered shows the resting background until the next MouseEnter.
			control.FixBackground(false);
		}

		private void UpdateBrush()
		{
			// The stops are cleared first so that repeated toggles replace the two stops rather
			// than append to them.
			brush.GradientStops.Clear();
			Color col1 = IsActive ? Color.FromArgb(200, 150, 150, 160) : Color.FromArgb(200, 170, 170, 170);
			Color col2 = IsActive ? Color.FromArgb(200, 100, 100, 180) : Color.FromArgb(50, 170, 170, 170);
			brush.GradientStops.Add(new GradientStop(col1, 0));
			brush.GradientStops.Add(new GradientStop(col2, 1));
		}

		public GradientBrush brush;
		public SolidColorBrush activebrush;

		public event Action<MouseButtonEventArgs> Click;

		Point lastpos = new Point(0, 0);

		public FancyIconButtonBorder()
		{
			brush = new RadialGradientBrush();
			brush.MappingMode = BrushMappingMode.Absolute;
			activebrush = new SolidColorBrush(Color.FromArgb(130, 50, 50, 120));
			// This must run after brush is created, because it clears and refills brush's stops;
			// IsActive starts false, so the inactive colours come first.
			UpdateBrush();
			MouseEnter += (s, e) =>
			{
				FixBackground(true);
			};
			MouseLeave += (s, e) =>
			{
				FixBackground(false);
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


		void FixBackground(bool ishovered)
		{
			if (ishovered)
			{
				Background = brush;
			}
			else
			{
				Background = IsActive ? activebrush : null;
			}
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
			// Pushes the centre past the pointer by 1.2 times its offset. On a 40x40 button with
			// the cursor at (30,20), the centre goes to (32,20) and the radius is 20*2.2 = 44.
			pos.X = cx + (pos.X - cx) * 1.2;
			pos.Y = cy + (pos.Y - cy) * 1.2;
			double radius = Math.Max(cx, cy) * 2.2;
			brush.SetCurrentValue(RadialGradientBrush.CenterProperty, pos);
			brush.SetCurrentValue(RadialGradientBrush.GradientOriginProperty, pos);
			brush.SetCurrentValue(RadialGradientBrush.RadiusXProperty, radius);
			brush.SetCurrentValue(RadialGradientBrush.RadiusYProperty, radius);
			InvalidateProperty(Border.BackgroundProperty);
			InvalidateVisual();
		}
	}
}
