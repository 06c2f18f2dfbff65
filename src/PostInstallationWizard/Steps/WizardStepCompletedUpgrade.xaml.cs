/*
 * Final wizard page after an upgrade, showing either the success text or the failure text
 * depending on InstallationConfiguration.IsFailed.
 */
using System.Collections.ObjectModel;
using System.Windows;

using BuruPostInstaller.PostInstallationWizard.Steps.Models;

namespace BuruPostInstaller.PostInstallationWizard.Steps;

/// <summary>
/// Interaction logic for WizardStepCompletedUpgrade.xaml
/// </summary>
public partial class WizardStepCompletedUpgrade : WizardStepControl<InstallationConfiguration>
{
    public WizardStepCompletedUpgrade(InstallationConfiguration config)
        : base(config)
    {
        InitializeComponent();
        // Copies config.Logs into a new collection for the overview; the overview is hidden again
        // below when the upgrade succeeded.
        logsOverview.Logs = new ObservableCollection<LogInfo>(config.Logs);
        if (config.IsFailed)
        {
            tbSuccess.Visibility = Visibility.Collapsed;
        }
        else
        {
            tbFailed.Visibility = Visibility.Collapsed;
            logsOverview.Visibility = Visibility.Collapsed;
        }
    }

    public override bool OnNext() => true;

    /// <summary>
    /// Going back is disabled on this final page.
    /// </summary>
    public override bool CanPrev => false;
}
