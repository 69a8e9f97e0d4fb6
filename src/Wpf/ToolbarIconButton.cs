/*
 * A toolbar button that paints its own background and then an icon scaled to a fixed line height,
 * resting on a baseline. Like the other glow buttons, hovering installs a radial brush that
 * follows the cursor, leaving removes it, and a press followed by a release raises Click. OnRender
 * draws whatever Background holds, then img.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Velrorel.Alt1.Wpf
{
	public class ToolbarIconButton : Border
	{
		public ImageSource img { get; set; }

		public GradientBrush brush;

		public event Action<MouseButtonEventArgs> Click;

		/// <summary>
		/// The icon's drawn height in pixels; MeasureOverride also reports it as the desired width.
		/// </summary>
		public double lineheight = 16;
		/// <summary>
		/// The y of the icon's bottom edge; with the defaults the icon's top sits at 22 - 16 = 6.
		/// </summary>
		public double baseline = 22;
		Point lastpos = new Point(0, 0);

		
		
		public ToolbarIconButton()
		{
			brush = new RadialGradientBrush();
			brush.GradientStops.Add(new GradientStop(Color.FromArgb(200, 170, 170, 170), 0));
			brush.GradientStops.Add(new GradientStop(Color.FromArgb(50, 170, 170, 170), 1));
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

		private void SetGradientPos(System.Windows.Point pos)
		{
			double cx = ActualWidth / 2;
			double cy = ActualHeight / 2;
			pos.X = cx + (pos.X - cx) * 1.2;
			pos.Y = cy + (pos.Y - cy) * 1.2;
			// The same overshooting glow as the icon border: the offset is scaled by 1.2 and the
			// radius is 2.2 times the larger half-size.
			double radius = Math.Max(cx, cy) * 2.2;
			brush.SetCurrentValue(RadialGradientBrush.CenterProperty, pos);
			brush.SetCurrentValue(RadialGradientBrush.GradientOriginProperty, pos);
			brush.SetCurrentValue(RadialGradientBrush.RadiusXProperty, radius);
			brush.SetCurrentValue(RadialGradientBrush.RadiusYProperty, radius);
			InvalidateProperty(Border.BackgroundProperty);
			InvalidateVisual();
		}

		protected override void OnRender(DrawingContext dc)
		{
			// The background is drawn by hand before the icon so the glow sits beneath it; when
			// Background is null the rectangle is not filled.
			dc.DrawRectangle(Background, null, new Rect(0, 0, ActualWidth, ActualHeight));

			if (img != null)
			{
				// Scales the image to lineheight and keeps its aspect ratio: a 64x32 source at
				// lineheight 16 gives zoom 0.5 and is drawn 32x16 at (0,6).
				double zoom = lineheight / img.Height;
				dc.DrawImage(img, new Rect(0, baseline - lineheight, img.Width * zoom, img.Height * zoom));
			}
		}

		protected override System.Windows.Size MeasureOverride(System.Windows.Size constraint)
		{
			// The desired width equals lineheight and the height is unbounded, whatever the
			// constraint or the image's shape.
			return new Size(lineheight, double.PositiveInfinity);
		}

		protected override System.Windows.Size ArrangeOverride(System.Windows.Size finalSize)
		{
			return base.ArrangeOverride(finalSize);
		}

		public static readonly DependencyProperty imgProperty = DependencyProperty.Register(nameof(img), typeof(ImageSource), typeof(Wpf.ToolbarIconButton));

	}

}
