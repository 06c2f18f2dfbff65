/*
 * Wizard page for the SSH listening addresses and port; the next step is allowed only when
 * SSHEndpointConfiguration.Validate returns true.
 */
using System.Windows;

using Rebex.BuruSftp.BuruPostInstaller;

namespace BuruPostInstaller.PostInstallationWizard.Steps
{
    /// <summary>
    /// Interaction logic for WizardStepSSHEndpoints.xaml
    /// </summary>
    public partial class WizardStepSSHEndpoints : WizardStepControl<SSHEndpointConfiguration>
    {
        public WizardStepSSHEndpoints(SSHEndpointConfiguration config)
          : base(config)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces any edited addresses and port with the configuration's default values when the
        /// use-default box is checked.
        /// </summary>
        private void ChkUseDefault_OnChecked(object sender, RoutedEventArgs e)
        {
            Context.Addresses = Context.DefaultAddresses;
            Context.Port = Context.DefaultPort;
        }

        public override bool OnNext() => Context.Validate();
    }
}
