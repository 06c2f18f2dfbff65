/*
 * Text box bound to a nullable int. Blank text sets Value to null, and text that parses as an
 * invariant-culture integer sets Value. Setting Value rewrites the text.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace BuruPostInstaller.Components
{
	public class NumericTextBox : TextBox
	{
		protected override void OnTextChanged(TextChangedEventArgs e)
		{
			base.OnTextChanged(e);
			if (string.IsNullOrWhiteSpace(Text))
			{
				Value = null;
			}
			else
			{
				if (int.TryParse(Text, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out var newValue))
				{
					Value = newValue;
				}
				else
				{
					// Invalid input, e.g. "12a", is undone by rewriting Text from the last good
					// Value, or to empty text when Value is null.
					ValueChanged(Value);
				}
			}
		}

		private void ValueChanged(int? value)
		{
			Text = value == null ? "" : value.Value.ToString(CultureInfo.InvariantCulture);
		}

		public int? Value
		{
			get => (int?)GetValue(ValueProperty);
			set => SetValue(ValueProperty, value);
		}

		private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var tb = (NumericTextBox)d;
			tb.ValueChanged((int?)e.NewValue);
		}

		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(int?), typeof(NumericTextBox), new FrameworkPropertyMetadata(null, OnValueChanged));
	}
}
