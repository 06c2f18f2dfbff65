/*
 * States of an installation task, from waiting through running to success or failure.
 */
namespace BuruPostInstaller.PostInstallationWizard.Steps.Models
{
	public enum InstallationTaskStatus
	{
		Pending,
		Running,
		Completed,
		Failed,
	}
}
