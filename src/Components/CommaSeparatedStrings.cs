/*
 * Text box that keeps its Text and a string-array Values property in step. Typing reparses the
 * text into trimmed, non-empty items. A new Values array rewrites the text joined with ", ".
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BuruPostInstaller.Components
{
	public class CommaSeparatedStrings : TextBox
	{
		public CommaSeparatedStrings()
		{
			SetResourceReference(StyleProperty, typeof(TextBox));
		}

		public string[] Values
		{
			get => (string[])GetValue(ValuesProperty);
			set => SetValue(ValuesProperty, value);
		}

		public static readonly DependencyProperty ValuesProperty = DependencyProperty.Register(nameof(Values), typeof(string[]), typeof(CommaSeparatedStrings),
			new FrameworkPropertyMetadata(Array.Empty<string>(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValuesChanged));

		private static void OnValuesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (d is CommaSeparatedStrings tb)
			{
				// If the text already parses to the same items, it is left as typed. This keeps
				// the user's spacing and stops the two properties rewriting each other in a loop.
				if (Parse(tb.Text).SequenceEqual(tb.Values))
					return;
				tb.Text = string.Join(", ", tb.Values);
			}
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
			if (e.Property == TextProperty)
			{
				Values = Parse(Text);
			}
		}

		private static string[] Parse(string s)
		{
			return s.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
		}
	}
}
