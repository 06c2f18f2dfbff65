/*
 * Wizard page for license settings during an upgrade, which blocks the next step until
 * LicenseConfigurationUpgrade.Validate returns true.
 */
using System.Windows;
using System.Windows.Media;

using Rebex.BuruSftp.BuruPostInstaller;

namespace BuruPostInstaller.PostInstallationWizard.Steps;

/// <summary>
/// Interaction logic for WizardStepLicenseUpgrade.xaml
/// </summary>
public partial class WizardStepLicenseUpgrade
    : WizardStepControl<LicenseConfigurationUpgrade>
{
    public WizardStepLicenseUpgrade(LicenseConfigurationUpgrade config)
        : base(config)
    {
        InitializeComponent();
    }

    /// <summary>
    /// Recomputed on each read: the normal control text color for a valid current license, and the
    /// system highlight brush otherwise.
    /// </summary>
    public SolidColorBrush CurrentLicenseBrush => Context.CurrentLicenseValid
        ? SystemColors.ControlTextBrush
        : SystemColors.HighlightBrush;

    public override bool OnNext() => Context.Validate();
}
