/*
 * Wizard page for the WA service settings, letting the user continue only when
 * WAServiceConfiguration.Validate returns true.
 */
using Rebex.BuruSftp.BuruPostInstaller;

namespace BuruPostInstaller.PostInstallationWizard.Steps
{
    /// <summary>
    /// Interaction logic for WizardStepWAService.xaml
    /// </summary>
    public partial class WizardStepWAService : WizardStepControl<WAServiceConfiguration>
    {
        public WizardStepWAService(WAServiceConfiguration config)
            : base(config)
        {
            InitializeComponent();
        }

        public override bool OnNext() => Context.Validate();
    }
}
