/*
 * Wizard page for the SSH service settings; the user can proceed only when
 * ServiceConfiguration.Validate returns true.
 */
using Rebex.BuruSftp.BuruPostInstaller;

namespace BuruPostInstaller.PostInstallationWizard.Steps
{
    /// <summary>
    /// Interaction logic for WizardStepSSHService.xaml
    /// </summary>
    public partial class WizardStepSSHService : WizardStepControl<ServiceConfiguration>
    {
        public WizardStepSSHService(ServiceConfiguration config)
          : base(config)
        {
            InitializeComponent();
        }

        public override bool OnNext() => Context.Validate();
    }
}
