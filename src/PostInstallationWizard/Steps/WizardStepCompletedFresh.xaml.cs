using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;

using BuruPostInstaller.PostInstallationWizard.Steps.Models;
using Rebex.BuruSftp.Shared;

namespace BuruPostInstaller.PostInstallationWizard.Steps;

/// <summary>
/// Interaction logic for WizardStepCompletedFresh.xaml
/// </summary>
public partial class WizardStepCompletedFresh : WizardStepControl<InstallationConfiguration>
{
    public WizardStepCompletedFresh(InstallationConfiguration config)
        : base(config)
    {
        InitializeComponent();
        logsOverview.Logs = new ObservableCollection<LogInfo>(config.Logs);
        // A failure shows the logs instead of the pages to open.
        if (config.IsFailed)
        {
            tbSuccess.Visibility = Visibility.Collapsed;
            pnlFinish.Visibility = Visibility.Collapsed;
        }
        else
        {
            tbFailed.Visibility = Visibility.Collapsed;
            logsOverview.Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Opens the pages whose boxes were left checked after a successful installation.
    /// </summary>
    public override bool OnNext()
    {
        var finish = Context.FinishConfiguration;
        var webAdmin = Context.WAEndpointConfiguration;
        if (!Context.IsFailed && finish.OpenWebAdmin)
            Open($"http://{webAdmin.Addresses[0]}:{webAdmin.Port}/");
        if (!Context.IsFailed && finish.OpenWelcomePage)
            Open(ExternalLinks.WelcomePage);
        return true;
    }

    private static void Open(string url) => Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });

    public override bool CanPrev => false;
}
