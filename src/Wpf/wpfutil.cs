/*
 * Walks the visual tree below a node and lazily yields every descendant of type T, depth first and
 * parent before children; a null start yields nothing.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace Velrorel.Alt1.Wpf
{
	class WpfUtil
	{
		public static IEnumerable<T> FindVisualChildren<T>(System.Windows.DependencyObject depObj) where T : System.Windows.DependencyObject
		{
			if (depObj != null)
			{
				for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(depObj); i++)
				{
					System.Windows.DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(depObj, i);
					if (child != null && child is T)
					{
						yield return (T)child;
					}

					// Recurses into every child, matched or not, so matches nested under
					// non-matching elements are also found.
					foreach (T childOfChild in FindVisualChildren<T>(child))
					{
						yield return childOfChild;
					}
				}
			}
		}

	}
}
