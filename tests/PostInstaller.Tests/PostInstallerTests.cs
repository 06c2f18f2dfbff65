/*
 * Tests PostInstaller against real files in a fresh temp directory per test, deleted in Dispose.
 * The fresh-install test initializes config.json, patches it and adds a user, then checks the
 * written JSON, the user's directory and that a second add of the same user throws. The upgrade
 * test starts from an existing config and checks that only *.old files go and existing keys stay.
 * The last test checks that the newest matching startup log is picked.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Rebex.SftpServer;
using Xunit;

namespace Rebex.BuruSftp.BuruPostInstaller.Tests;

public class PostInstallerTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance of the class for each test, so each test gets its own root.
    /// </summary>
    private readonly string _root = Directory.CreateTempSubdirectory().FullName;
    private string ProgramDirectory => Path.Combine(_root, "program");
    private string ConfigDirectory => Path.Combine(_root, "config");
    private string ConfigFile => Path.Combine(ConfigDirectory, "config.json");

    /// <summary>
    /// Recursive, so the program and config trees go with it.
    /// </summary>
    public void Dispose() => Directory.Delete(_root, true);

    private JsonNode ReadConfig() => JsonNode.Parse(File.ReadAllText(ConfigFile))!;

    [Fact]
    public void FreshInstallWritesConfigurationAndAddsUser()
    {
        var post = new PostInstaller(ProgramDirectory, ConfigDirectory);
        // The initializer replaces the SSH defaults set by the constructor.
        var ssh = new SSHEndpointConfiguration { Addresses = ["0.0.0.0", "::"], Port = 2222 };
        var user = new UserSetupConfiguration { CreateUser = true, UserName = "alice", Password = "secret", Directory = Path.Combine(_root, "alice") };
        var container = new WindsorContainer();
        // Only UserService is registered, the one service AddUserAndDirectory resolves.
        container.Register(Component.For<UserService>());

        post.ConfigFilesInit();
        post.ConfigFilesPatchEndpointSettings(ssh, new WAEndpointConfiguration());
        post.ConfigFilesPatchOther();
        post.AddUserAndDirectory(container.Kernel, user);

        var config = ReadConfig();
        // Index 1 checks that the second address got the same port as the first.
        Assert.Equal("::", (string?)config["sshEndpoints"]![1]!["address"]);
        Assert.Equal(2222, (int?)config["sshEndpoints"]![1]!["port"]);
        Assert.Equal("127.0.0.1", (string?)config["webAdminEndpoints"]![0]!["address"]);
        Assert.Equal(8880, (int?)config["webAdminEndpoints"]![0]!["port"]);
        Assert.Equal(ReleaseInfo.versionNumber, (string?)config["version"]);
        Assert.True(Directory.Exists(user.Directory));
        // The directory already exists, so the throw comes from the stub UserService's duplicate
        // check on the same singleton instance that holds alice.
        Assert.Throws<InvalidOperationException>(() => post.AddUserAndDirectory(container.Kernel, user));
    }

    [Fact]
    public void UpgradeDeletesOldFilesAndKeepsEndpoints()
    {
        Directory.CreateDirectory(ProgramDirectory);
        Directory.CreateDirectory(ConfigDirectory);
        File.WriteAllText(Path.Combine(ProgramDirectory, "burusftp.exe.old"), "");
        File.WriteAllText(Path.Combine(ProgramDirectory, "burusftp.exe"), "");
        // Existing sshEndpoints and an old version, to show that ConfigFilesPatchOther changes
        // only the version.
        File.WriteAllText(ConfigFile, """{ "sshEndpoints": [ { "address": "10.0.0.1", "port": 22 } ], "version": "0.9" }""");
        var post = new PostInstaller(ProgramDirectory, ConfigDirectory);

        // ConfigFilesInit is not called because config.json already exists.
        post.DeleteOldFiles();
        post.ConfigFilesPatchOther();

        // Only the .old file is removed; the current executable stays.
        Assert.Equal([Path.Combine(ProgramDirectory, "burusftp.exe")], Directory.GetFiles(ProgramDirectory));
        var config = ReadConfig();
        Assert.Equal("10.0.0.1", (string?)config["sshEndpoints"]![0]!["address"]);
        Assert.Equal(ReleaseInfo.versionNumber, (string?)config["version"]);
    }

    [Fact]
    public void StartupLogIsTheNewestMatchingFile()
    {
        var setup = TaskReference.ForSftpService(ProgramDirectory);
        // No logs directory yet, so the result is null rather than an exception.
        Assert.Null(setup.GetLogPath());

        var logs = Directory.CreateDirectory(Path.Combine(ProgramDirectory, "logs")).FullName;
        var older = Path.Combine(logs, "startup-sftp-1.log");
        var newer = Path.Combine(logs, "startup-sftp-2.log");
        // The newer file is written first and the older one is backdated afterwards, so the write
        // time, not the creation order, decides.
        File.WriteAllText(newer, "");
        File.WriteAllText(older, "");
        File.SetLastWriteTimeUtc(older, DateTime.UtcNow.AddMinutes(-1));
        // Does not match "startup-sftp*.log", so it must be ignored.
        File.WriteAllText(Path.Combine(logs, "startup-webadmin-3.log"), "");

        Assert.Equal(newer, setup.GetLogPath());
    }
}
