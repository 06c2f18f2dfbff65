/*
 * Hyperlink that, after the base click handling, copies its Value string to the clipboard, or
 * clears the clipboard when Value is null.
 */
using System.Windows;
using System.Windows.Documents;

namespace BuruPostInstaller.Components
{
	public class CopyToClipboardLink : Hyperlink
	{
		public string Value
		{
			get => (string)GetValue(ValueProperty);
			set => SetValue(ValueProperty, value);
		}

		protected override void OnClick()
		{
			base.OnClick();

			// ReSharper disable once ConditionIsAlwaysTrueOrFalseAccordingToNullableAPIContract
			if (Value == null)
				Clipboard.Clear();
			else
				Clipboard.SetText(Value);
		}

		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(string), typeof(CopyToClipboardLink));
	}
}
