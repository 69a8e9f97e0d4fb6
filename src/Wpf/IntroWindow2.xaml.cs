/*
 * An intro window: the close button closes it, and the more-info button opens the help page under
 * Constants.httpOrigin and then closes it.
 */
using System.Windows;
using System.Windows.Controls;
using Velrorel.Alt1.Wpf;

namespace Velrorel.Alt1.Wpf
{
	/// <summary>
	/// Interaction logic for IntroWindow2.xaml
	/// </summary>
	public partial class IntroWindow2 : TrackedWindow
	{
		public IntroWindow2()
		{
			InitializeComponent();

			closeButton.Click += (s, e) =>
			{
				Close();
			};
			moreinfoButon.Click += (s, e) =>
			{
				Lib.OpenBrowser(Constants.httpOrigin + "/help_alt1");
				Close();
			};
		}
	}
}
