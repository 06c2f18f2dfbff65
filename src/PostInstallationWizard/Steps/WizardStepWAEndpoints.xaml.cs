/*
 * Wizard page for the WA endpoint addresses and port, with its defaults exposed as static strings
 * and navigation gated on WAEndpointConfiguration.Validate.
 */
using System.Globalization;
using System.Linq;
using System.Windows;

using Rebex.BuruSftp.BuruPostInstaller;

namespace BuruPostInstaller.PostInstallationWizard.Steps
{
    /// <summary>
    /// Interaction logic for WizardStepWAEndpoints.xaml
    /// </summary>
    public partial class WizardStepWAEndpoints : WizardStepControl<WAEndpointConfiguration>
    {
        public WizardStepWAEndpoints(WAEndpointConfiguration config)
          : base(config)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resets addresses and port to the configuration defaults when the default option is
        /// checked.
        /// </summary>
        private void ChkUseDefault_OnChecked(object sender, RoutedEventArgs e)
        {
            Context.Addresses = Context.DefaultAddresses;
            Context.Port = Context.DefaultPort;
        }

        /// <summary>
        /// Invariant formatting gives the fixed text 8880 whatever the user's culture.
        /// </summary>
        public static string DefaultWAHttpPortString => 8880.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Single throws InvalidOperationException unless EndpointDefaults.DefaultWAHttpAddresses
        /// holds exactly one entry.
        /// </summary>
        public static string DefaultWAHttpAddress =>
            EndpointDefaults.DefaultWAHttpAddresses.Single();

        public override bool OnNext() => Context.Validate();
    }
}
