/*
 * A panel that lays its children out left to right in one row of fixed height, starting linetop
 * pixels down. SetSpacing changes both values and re-runs layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Velrorel.Alt1.Wpf.ToolbarControls
{
	class VerticalToolbarWrapper : Panel
	{
		public void SetSpacing(double top, double height)
		{
			lineheight = height;
			linetop = top;
			InvalidateMeasure();
			InvalidateVisual();
		}

		double lineheight = 20;
		double linetop = 5;

		
		

		protected override Size MeasureOverride(Size constraint)
		{
			// Asks for the sum of the children's desired widths and an unbounded height; children
			// 20 and 30 wide give a width of 50.
			var size = new Size(0, double.PositiveInfinity);
			var childconstraint = new Size(double.PositiveInfinity, lineheight);
			foreach (UIElement e in InternalChildren)
			{
				e.Measure(childconstraint);
				size.Width += e.DesiredSize.Width;
			}
			return size;
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			var x = new Point(0, linetop);
			foreach (UIElement e in InternalChildren)
			{
				var w = e.DesiredSize.Width;
				e.Arrange(new Rect(x, new Size(w, lineheight)));
				x.X += w;
			}

			return finalSize;
		}


		/// <summary>
		/// Reports a hit for every point tested, so the panel gets mouse input across its whole
		/// area even where nothing is drawn.
		/// </summary>
		protected override HitTestResult HitTestCore(System.Windows.Media.PointHitTestParameters hitTestParameters)
		{
			return new PointHitTestResult(this, hitTestParameters.HitPoint);
		}

	}
}
