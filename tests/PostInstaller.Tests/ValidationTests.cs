/*
 * Tests each model's Validate through a RecordingErrorHandler installed as ErrorHandler.Current.
 * Because Current is static, the class joins the shared collection so that its tests do not run in
 * parallel with others that set the handler. Each test gets a fresh recorder, so counting its
 * messages shows that every failing Validate reported exactly once.
 */
using System.IO;
using Rebex.SftpServer;
using Rebex.SftpServer.Licensing;
using Xunit;

namespace Rebex.BuruSftp.BuruPostInstaller.Tests;

/// <summary>
/// xUnit runs the test classes of one collection one after another, not in parallel.
/// </summary>
[Collection(nameof(ErrorHandler))]
public class ValidationTests
{
    private readonly RecordingErrorHandler _errors = new();

    /// <summary>
    /// Runs before each test, replacing whatever handler an earlier test left.
    /// </summary>
    public ValidationTests() => ErrorHandler.Current = _errors;

    [Fact]
    public void FreshLicenseNeedsAKeyUnlessTrial()
    {
        var license = new LicenseConfigurationFresh();
        // The trial is chosen by default, so an empty key passes.
        Assert.True(license.Validate());

        license.IsTrial = false;
        Assert.False(license.Validate());
        // One failed call gives exactly one message.
        Assert.Single(_errors.Errors);

        license.LicenseKey = "KEY";
        Assert.True(license.Validate());
    }

    [Fact]
    public void UpgradeLicenseStartsFromTheProvidersState()
    {
        // The stub provider starts with an Invalid issue, so the current license counts as not
        // valid.
        var license = new LicenseConfigurationUpgrade(new ServerInfoProvider());

        Assert.False(license.CurrentLicenseValid);
        Assert.False(license.UseCurrent);
        Assert.Equal(LicenseData.LicenseErrorDescription(LicenseIssue.Invalid), license.CurrentLicenseDescription);
        // No key and not keeping the current license fails.
        Assert.False(license.Validate());

        license.UseCurrent = true;
        Assert.True(license.Validate());
    }

    [Fact]
    public void EndpointsNeedValidAddressesAndPort()
    {
        var ssh = new SSHEndpointConfiguration();
        Assert.True(ssh.Validate());

        ssh.Addresses = [];
        Assert.False(ssh.Validate());
        ssh.Addresses = ["10.0.0.1", "not-an-address"];
        Assert.False(ssh.Validate());
        // "::1" is a valid IPv6 address, so only the port fails here.
        ssh.Addresses = ["::1"];
        ssh.Port = 65536;
        Assert.False(ssh.Validate());
        // Three failing calls, one message each.
        Assert.Equal(3, _errors.Errors.Count);
    }

    [Fact]
    public void ServiceIsStartedOnlyWhenRegistered()
    {
        // Starting is requested while RegisterAsService is still false.
        var service = new WAServiceConfiguration { StartImmediately = true };
        Assert.False(service.Validate());

        service.RegisterAsService = true;
        Assert.True(service.Validate());
        // The subclass's override reaches the options.
        Assert.Equal("SftpServerWebAdmin", service.ToOptions().ServiceName);
    }

    [Fact]
    public void NewUserNeedsNamePasswordAndFullDirectory()
    {
        var user = new UserSetupConfiguration();
        Assert.True(user.Validate());

        user.CreateUser = true;
        // CreateUser turns the checks on; the name is missing first.
        Assert.False(user.Validate());
        user.UserName = "alice";
        // With a name given, the empty password fails next.
        Assert.False(user.Validate());
        user.Password = "secret";
        // With a password given, the relative directory fails.
        user.Directory = "relative";
        Assert.False(user.Validate());
        Assert.Equal(3, _errors.Errors.Count);

        // The temp path is fully qualified, so every check passes.
        user.Directory = Path.GetTempPath();
        Assert.True(user.Validate());
    }
}
