/*
 * Converts bools for WPF bindings, negating them in both directions when Inverse is set.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace BuruPostInstaller.Components
{
	[ValueConversion(typeof(bool), typeof(bool))]
	public class BooleanConverter : IValueConverter
	{
		public bool Inverse { get; set; }
		public bool RadioMode { get; set; }

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return Inverse ? !(bool)value : value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// In radio mode a false value, such as an unchecked radio button, leaves the source
			// unchanged; only true writes back.
			if (!RadioMode || value is true)
				return Inverse ? !(bool)value : value;
			return Binding.DoNothing;
		}
	}
}
