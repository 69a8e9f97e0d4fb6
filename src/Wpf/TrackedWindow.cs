/*
 * Keeps a shared static list of live windows: each TrackedWindow adds itself when constructed and
 * removes itself once closed.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Velrorel.Alt1.Wpf
{
	public class TrackedWindow : Window
	{
		public static List<TrackedWindow> openWindows = new List<TrackedWindow>();

		public static void CloseAllWindows()
		{
		}

		public TrackedWindow()
		{
			openWindows.Add(this);
		}

		protected override void OnClosed(EventArgs e)
		{
			openWindows.Remove(this);
			base.OnClosed(e);
		}
	}
}
