/*
 * Shows a hotkey string as a row of key caps. A change to the hotkey dependency property calls
 * SetHotkey, which clears the panel and rebuilds it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Velrorel.Alt1.Wpf
{
	/// <summary>
	/// Interaction logic for KeyboardHotkeys.xaml
	/// </summary>
	public partial class KeyboardHotkeys : UserControl
	{
		public static readonly DependencyProperty hotkeyProperty = DependencyProperty.Register(nameof(hotkey), typeof(string), typeof(Wpf.KeyboardHotkeys));
		public string hotkey { get => (string)GetValue(hotkeyProperty); set => SetValue(hotkeyProperty, value); }

		public KeyboardHotkeys()
		{
			InitializeComponent();
		}

		public void SetHotkey(string value)
		{
			panel.Children.Clear();
			if(value==null) { return; }
			// Splits on single spaces. "Alt + 1" gives a 40-wide Alt key, a centred "+" label and
			// a 30-wide "1" key; a doubled space yields an empty part, which is drawn as a blank
			// key.
			foreach(var part in value.Split(' '))
			{
				if(part=="Alt")
				{
					panel.Children.Add(new KeyboardButton() { Height = 30, Width = 40, Child = new TextBlock() { Text = part } });
				}
				else if(part=="+")
				{
					panel.Children.Add(new TextBlock() { VerticalAlignment = VerticalAlignment.Center, Text = part });
				}
				else
				{
					panel.Children.Add(new KeyboardButton() { Height = 30, Width = 30, Child = new TextBlock() { Text = part } });
				}
			}
		}
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			// Changes to this property are handled here alone and are not passed on to the base
			// handler.
			if(e.Property==hotkeyProperty)
			{
				SetHotkey((string)e.NewValue);
			}
			else
			{
				base.OnPropertyChanged(e);
			}
		}
	}
}
