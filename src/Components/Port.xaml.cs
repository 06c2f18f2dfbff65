/*
 * Code-behind for a user control with a Caption defaulting to "Port" and an int Value that binds
 * two-way by default. It passes its enabled state on to the nbPort element declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace BuruPostInstaller.Components
{
	public partial class Port : UserControl
	{
		public Port()
		{
			InitializeComponent();
		}

		public string Caption
		{
			get => (string)GetValue(CaptionProperty);
			set => SetValue(CaptionProperty, value);
		}

		public int Value
		{
			get => (int)GetValue(ValueProperty);
			set => SetValue(ValueProperty, value);
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
			if (e.Property == IsEnabledProperty)
			{
				nbPort.IsEnabled = IsEnabled;
			}
		}

		public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(nameof(Caption), typeof(string), typeof(Port), new PropertyMetadata("Port"));

		/// <summary>
		/// No default value is given, so Value starts at the int default of 0.
		/// </summary>
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(int), typeof(Port), new FrameworkPropertyMetadata { BindsTwoWayByDefault = true });
	}
}
