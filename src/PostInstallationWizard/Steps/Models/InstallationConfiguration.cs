/*
 * Holds the wizard's choices for a fresh install or an upgrade and turns them into an ordered list
 * of installation tasks. The constructor derives service defaults from the command-line options: a
 * fresh install registers and starts both services, while an upgrade registers neither and starts
 * each only if asked to resume it. GenerateTasks decides which tasks to include from the choices
 * at call time. Each task closure reads the choices again when it runs and hands the work to a
 * PostInstaller bound to the program and config directories. Licenses are loaded through the
 * kernel's LicenseService, and the outcome is read back from ServerInfoProvider.
 */
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Castle.MicroKernel;
using BuruPostInstaller.Components;
using BuruPostInstaller.Services;
using Rebex.BuruSftp.BuruPostInstaller;
using Rebex.BuruSftp.Shared;
using Rebex.SftpServer;
using Rebex.SftpServer.Licensing;
using Rebex.SftpServer.Util;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System;

namespace BuruPostInstaller.PostInstallationWizard.Steps.Models
{
	public class InstallationConfiguration : ModelBase
	{
		private readonly IKernel _kernel;
		/// <summary>
		/// Starts with the installer's own log file under the caption "Installer".
		/// </summary>
		public ObservableCollection<LogInfo> Logs { get; } = new ObservableCollection<LogInfo> { new LogInfo("Installer", App.InstallerLogFilePath) };

		public SSHEndpointConfiguration SSHEndpointConfiguration { get; } = new SSHEndpointConfiguration();
		public WAEndpointConfiguration WAEndpointConfiguration { get; } = new WAEndpointConfiguration();
		public UserSetupConfiguration UserSetupConfiguration { get; } = new UserSetupConfiguration();

		public FinishConfiguration FinishConfiguration { get; } = new FinishConfiguration();

		public LicenseConfigurationFresh LicenseConfigurationFresh { get; } = new LicenseConfigurationFresh();

		public InstallationConfiguration(IKernel kernel, PostInstallerOptions opts)
		{
			_kernel = kernel;
			IsUpgrade = opts.Upgrade;
			LicenseSigningKey = opts.TrialLicenseSigningKey;
			// Example: an upgrade with ResumeSsh set gives RegisterAsService false and
			// StartImmediately true, so only a start task is generated for SSH.
			SshServiceConfiguration = new ServiceConfiguration { RegisterAsService = !opts.Upgrade, StartImmediately = opts.ResumeSsh || !opts.Upgrade };
			WAServiceConfiguration = new WAServiceConfiguration { RegisterAsService = !opts.Upgrade, StartImmediately = opts.ResumeWa || !opts.Upgrade };
			LicenseConfigurationUpgrade = new LicenseConfigurationUpgrade(kernel.Resolve<ServerInfoProvider>());
		}

		public bool IsUpgrade { get; }
		public bool IsFailed { get; set; }
		public bool IsFreshInstall => !IsUpgrade;

		public string LicenseSigningKey { get; }

		public ServiceConfiguration SshServiceConfiguration { get; }
		public WAServiceConfiguration WAServiceConfiguration { get; }

		public LicenseConfigurationUpgrade LicenseConfigurationUpgrade { get; private set; }

		public ObservableCollection<InstallationTask> GenerateTasks()
		{
			var post = new PostInstaller(KnownPaths.ProgramDirectory, KnownPaths.ConfigDirectory);
			var tasks = new List<InstallationTask>();

			// Always the first task, and the only one here that sets its own status. It fails when
			// the server reports a license issue after loading.
			tasks.Add(new InstallationTask("Check license", task =>
			{
				if (IsFreshInstall)
				{
					// make sure that license cache file from previous test/trial instances won't interfere
					File.Delete(KnownPaths.LicenseCacheFilename);

					if (LicenseConfigurationFresh.IsTrial)
					{
						// Trial license valid until today plus the trial period, signed with the
						// ASCII bytes of the signing key passed in the options.
						var license = TrialLicense.Create(ReleaseInfo.versionNumber.ToVersion(), DateTime.Today.Add(LicenseDefaults.TrialPeriod))
							.Issue(Encoding.ASCII.GetBytes(LicenseSigningKey));
						LoadLicense(license);
					}
					else
					{
						LoadLicense(LicenseConfigurationFresh.LicenseKey);
					}
				}
				else
				{
					// Keeping the current license on upgrade loads nothing, but the issue check
					// below still inspects the license already in use.
					if (!LicenseConfigurationUpgrade.UseCurrent)
					{
						LoadLicense(LicenseConfigurationUpgrade.LicenseKey);
					}
				}

				var licenseLoadResult = _kernel.Resolve<ServerInfoProvider>().LicenseLoadResult.Issue;

				task.Status = licenseLoadResult.HasValue ? InstallationTaskStatus.Failed : InstallationTaskStatus.Completed;

				if (licenseLoadResult.HasValue)
				{
					// Maps the issue to a keyword for the purchase link; any issue other than the
					// two listed becomes "other".
					var issue = licenseLoadResult.Value switch
					{
						LicenseIssue.LicenseExpired => "trial-expired",
						LicenseIssue.SupportContractExpired => "support-contract-expired",
						_ => "other",
					};

					var buyUrl = ExternalLinks.InstallerInvalidLicense(issue).Buy;
					var licenseErrorMessage = LicenseData.LicenseErrorDescription(licenseLoadResult.Value);

					// Stored as a function, so the message and purchase link elements are created
					// only when it is invoked, and fresh on each call.
					task.AdditionalContentFunc = () => new TextBlock
					{
						TextWrapping = TextWrapping.Wrap,
						Inlines =
						{
							new Run(licenseErrorMessage),
							new LineBreak(),
							new Run("You can purchase or renew your license "),
							new ShellExecLink { NavigateUri = new Uri(buyUrl), Inlines = { new Run("here") } },
							new Run("."),
						},
					};
				}
			}));

			// Upgrades delete old files and keep the existing configuration, while fresh installs
			// create the configuration instead.
			if (IsUpgrade)
			{
				tasks.Add(new InstallationTask("Delete old files", () => post.DeleteOldFiles()));
			}

			if (IsFreshInstall)
			{
				tasks.Add(new InstallationTask("Initialize configuration", () => post.ConfigFilesInit()));
			}

			tasks.Add(new InstallationTask("Patch configuration files", () =>
			{
				// Endpoint settings from the wizard are written only on a fresh install; the other
				// patches apply in both cases.
				if (IsFreshInstall)
				{
					post.ConfigFilesPatchEndpointSettings(SSHEndpointConfiguration, WAEndpointConfiguration);
				}

				post.ConfigFilesPatchOther();
			}));

			if (SshServiceConfiguration.RegisterAsService)
			{
				tasks.Add(new InstallationTask("Install SSH/SFTP service", () => post.InstallSftpService(SshServiceConfiguration.ToOptions())));
			}

			if (WAServiceConfiguration.RegisterAsService)
			{
				tasks.Add(new InstallationTask("Install Web Administration service", () => post.InstallWAService(WAServiceConfiguration.ToOptions())));
			}

			if (UserSetupConfiguration.CreateUser)
			{
				tasks.Add(new InstallationTask("Add user", () => post.AddUserAndDirectory(_kernel, UserSetupConfiguration)));
			}

			// Firewall rules are updated only for services being registered. For example, an
			// upgrade registers neither service, so no firewall task is added.
			var updateSshFirewall = SshServiceConfiguration.RegisterAsService && SSHEndpointConfiguration.UpdateFirewall;
			var updateWaFirewall = WAServiceConfiguration.RegisterAsService && WAEndpointConfiguration.UpdateFirewall;

			if (updateSshFirewall || updateWaFirewall)
			{
				tasks.Add(new InstallationTask("Update firewall rules", () => post.UpdateFirewall(updateSshFirewall, updateWaFirewall, SSHEndpointConfiguration, WAEndpointConfiguration)));
			}

			if (SshServiceConfiguration.StartImmediately)
			{
				// Watches the startup log that the service writes under the program directory.
				var startupLogSetup = TaskReference.ForSftpService(KnownPaths.ProgramDirectory);
				tasks.Add(new InstallationTask("Start SSH/SFTP service", () => post.StartService(SshServiceConfiguration), startupLogSetup));
			}

			if (WAServiceConfiguration.StartImmediately)
			{
				var startupLogSetup = TaskReference.ForWebAdmin(KnownPaths.ProgramDirectory);
				tasks.Add(new InstallationTask("Start Web Administration service", () => post.StartWA(WAServiceConfiguration), startupLogSetup));
			}

			return new ObservableCollection<InstallationTask>(tasks);
		}

		private void LoadLicense(string license)
		{
			var licenseService = KernelExtensions.ResolveService<LicenseService>(_kernel);
			// Blocks the calling thread until the asynchronous load finishes, and rethrows any
			// exception directly rather than wrapped in an AggregateException.
			licenseService.LoadLicenseAsync(license).ConfigureAwait(false).GetAwaiter().GetResult();
		}
	}
}
