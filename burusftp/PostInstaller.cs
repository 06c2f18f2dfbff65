/*
 * Does the installation's work on a program directory and a configuration directory: file cleanup,
 * config.json, Windows services, firewall rules and the first user. ConfigFilesInit creates the
 * directory and, when config.json is absent, a file holding an empty JSON object; it has to run
 * before the patch methods, which read, change and rewrite that file. The endpoint patch writes
 * the sshEndpoints and webAdminEndpoints arrays, and ConfigFilesPatchOther writes the version.
 * Services and firewall rules are handed to WindowsServices and WindowsFirewall.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Castle.MicroKernel;
using Rebex.SftpServer;

namespace Rebex.BuruSftp.BuruPostInstaller;

/// <summary>
/// The installation tasks' work on the program and configuration directories.
/// </summary>
public class PostInstaller(string programDirectory, string configDirectory)
{
    private string ConfigFile => Path.Combine(configDirectory, "config.json");

    /// <summary>
    /// Deletes the *.old files that an upgrade leaves in the program directory.
    /// </summary>
    public void DeleteOldFiles()
    {
        // Only the program directory itself is searched, not its subdirectories.
        foreach (var file in Directory.GetFiles(programDirectory, "*.old"))
            File.Delete(file);
    }

    public void ConfigFilesInit()
    {
        Directory.CreateDirectory(configDirectory);
        // An existing file is left as it is, so its settings survive an upgrade.
        if (!File.Exists(ConfigFile))
            File.WriteAllText(ConfigFile, "{}");
    }

    /// <summary>
    /// Both arrays are replaced whole; endpoints written before are dropped.
    /// </summary>
    public void ConfigFilesPatchEndpointSettings(SSHEndpointConfiguration ssh, WAEndpointConfiguration wa) => PatchConfig(config =>
    {
        config["sshEndpoints"] = Endpoints(ssh);
        config["webAdminEndpoints"] = Endpoints(wa);
    });

    public void ConfigFilesPatchOther() => PatchConfig(config => config["version"] = ReleaseInfo.versionNumber);

    private static JsonArray Endpoints(EndpointConfiguration endpoints)
        => new(endpoints.Addresses.Select(address => (JsonNode)new JsonObject { ["address"] = address, ["port"] = endpoints.Port }).ToArray());

    /// <summary>
    /// Changes only the keys that the patch sets; the file's other keys stay.
    /// </summary>
    private void PatchConfig(Action<JsonObject> patch)
    {
        // The file must hold a JSON object at its root; AsObject throws otherwise, and Parse
        // throws on text that is not JSON.
        var config = JsonNode.Parse(File.ReadAllText(ConfigFile))!.AsObject();
        patch(config);
        // The whole file is overwritten, written indented.
        File.WriteAllText(ConfigFile, config.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
    }

    public void InstallSftpService(ServiceOptions options)
        => WindowsServices.Install(options.ServiceName, Path.Combine(programDirectory, "burusftp.exe"));

    public void InstallWAService(ServiceOptions options)
        => WindowsServices.Install(options.ServiceName, Path.Combine(programDirectory, "burusftp-webadmin.exe"));

    /// <summary>
    /// The directory is created first; CreateDirectory does nothing when it already exists.
    /// </summary>
    public void AddUserAndDirectory(IKernel kernel, UserSetupConfiguration user)
    {
        Directory.CreateDirectory(user.Directory);
        kernel.ResolveService<UserService>().AddUser(user.UserName, user.Password, user.Directory);
    }

    /// <summary>
    /// The flags decide which rules are added; only the ports are used, not the addresses.
    /// </summary>
    public void UpdateFirewall(bool ssh, bool wa, SSHEndpointConfiguration sshConfiguration, WAEndpointConfiguration waConfiguration)
    {
        if (ssh)
            WindowsFirewall.AllowPort("SFTP Server SSH", sshConfiguration.Port);
        if (wa)
            WindowsFirewall.AllowPort("SFTP Server Web Administration", waConfiguration.Port);
    }

    public void StartService(ServiceConfiguration service) => WindowsServices.Start(service.ServiceName);

    public void StartWA(WAServiceConfiguration service) => WindowsServices.Start(service.ServiceName);
}
