/*
 * Pairs a log's display caption with the path of its file.
 */
namespace BuruPostInstaller.PostInstallationWizard.Steps.Models
{
	public record LogInfo(string Caption, string LogPath);
}
