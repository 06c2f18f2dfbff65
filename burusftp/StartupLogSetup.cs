using System.IO;
using System.Linq;

namespace Rebex.BuruSftp.BuruPostInstaller;

/// <summary>
/// Finds the startup log that a service writes into its log directory.
/// </summary>
public class StartupLogSetup(string directory, string pattern)
{
    /// <returns>The newest file matching the pattern, or null when there is none.</returns>
    public string? GetLogPath() => Directory.Exists(directory)
        ? new DirectoryInfo(directory).GetFiles(pattern).OrderByDescending(file => file.LastWriteTimeUtc).FirstOrDefault()?.FullName
        : null;
}

public static class TaskReference
{
    public static StartupLogSetup ForSftpService(string programDirectory)
        => new(Path.Combine(programDirectory, "logs"), "startup-sftp*.log");

    public static StartupLogSetup ForWebAdmin(string programDirectory)
        => new(Path.Combine(programDirectory, "logs"), "startup-webadmin*.log");
}
