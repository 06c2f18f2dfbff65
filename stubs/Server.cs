// Stand-in for the SFTP server's own services (Rebex.SftpServer) and for the Windows service
// manager and firewall, which can't be had here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Castle.MicroKernel;
using Rebex.SftpServer.Licensing;

namespace Rebex.SftpServer;

public record LicenseLoadResult(LicenseIssue? Issue);

public class ServerInfoProvider
{
    /// <summary>
    /// No licence can be verified here, so none is ever in place.
    /// </summary>
    public LicenseLoadResult LicenseLoadResult { get; internal set; } = new(LicenseIssue.Invalid);
}

public class LicenseService(ServerInfoProvider serverInfo)
{
    /// <summary>
    /// The licence check stays in force: this stand-in refuses every licence.
    /// </summary>
    public Task LoadLicenseAsync(string license)
    {
        serverInfo.LicenseLoadResult = new LicenseLoadResult(LicenseIssue.Invalid);
        return Task.CompletedTask;
    }
}

/// <summary>
/// The server's user database, kept in memory.
/// </summary>
public class UserService
{
    private readonly Dictionary<string, (string Password, string Directory)> _users = new();

    public void AddUser(string name, string password, string directory)
    {
        if (!_users.TryAdd(name, (password, directory)))
            throw new InvalidOperationException($"User '{name}' already exists.");
    }
}

public static class KernelExtensions
{
    public static T ResolveService<T>(this IKernel kernel) => kernel.Resolve<T>();
}

public static class KnownPaths
{
    public static string ProgramDirectory => AppContext.BaseDirectory;

    public static string ConfigDirectory
        => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SftpServer");

    public static string LicenseCacheFilename => Path.Combine(ConfigDirectory, "license.cache");
}

public static class ReleaseInfo
{
    public const string versionNumber = "1.0.0";
}

/// <summary>
/// The Windows service manager: remembers what it was asked and never fails.
/// </summary>
public static class WindowsServices
{
    private static readonly Dictionary<string, string> Installed = new();
    private static readonly HashSet<string> Started = new();

    public static void Install(string name, string executablePath) => Installed[name] = executablePath;

    public static void Start(string name) => Started.Add(name);
}

/// <summary>
/// The Windows firewall: remembers the rules it was asked for and never fails.
/// </summary>
public static class WindowsFirewall
{
    private static readonly Dictionary<string, int> Rules = new();

    public static void AllowPort(string ruleName, int port) => Rules[ruleName] = port;
}
