/*
 * Wizard page for license entry on a fresh installation; moving to the next step is allowed only
 * when LicenseConfigurationFresh.Validate returns true.
 */
using Rebex.BuruSftp.BuruPostInstaller;

namespace BuruPostInstaller.PostInstallationWizard.Steps;

/// <summary>
/// Interaction logic for WizardStepLicenseFresh.xaml
/// </summary>
public partial class WizardStepLicenseFresh
    : WizardStepControl<LicenseConfigurationFresh>
{
    public WizardStepLicenseFresh(LicenseConfigurationFresh config)
        : base(config)
    {
        InitializeComponent();
    }

    public override bool OnNext() => Context.Validate();
}
