/*
 * A Border drawn as a single key; KeyboardHotkeys creates these and sets Child to a TextBlock
 * holding the key's label.
 */
using System.Windows;
using System.Windows.Controls;

namespace Velrorel.Alt1.Wpf
{
	/// <summary>
	/// Interaction logic for KeyboardButton.xaml
	/// </summary>
	public partial class KeyboardButton : Border
	{
		public static readonly DependencyProperty textProperty = DependencyProperty.Register("keyText", typeof(string), typeof(Wpf.KeyboardButton));

		public KeyboardButton()
		{
			InitializeComponent();
		}
	}
}
