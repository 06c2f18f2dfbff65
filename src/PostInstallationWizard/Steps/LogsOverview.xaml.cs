using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

using BuruPostInstaller.PostInstallationWizard.Steps.Models;

namespace BuruPostInstaller.PostInstallationWizard.Steps;

/// <summary>
/// Lists log files, each with a link that opens it and one that copies its path.
/// </summary>
public partial class LogsOverview : UserControl
{
    public LogsOverview()
    {
        InitializeComponent();
    }

    public ObservableCollection<LogInfo> Logs
    {
        get => (ObservableCollection<LogInfo>)GetValue(LogsProperty);
        set => SetValue(LogsProperty, value);
    }

    public static readonly DependencyProperty LogsProperty = DependencyProperty.Register(nameof(Logs), typeof(ObservableCollection<LogInfo>), typeof(LogsOverview));
}
