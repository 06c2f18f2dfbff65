using System.Linq;
using System.Net;
using Rebex.SftpServer.Util;

namespace Rebex.BuruSftp.BuruPostInstaller;

public static class EndpointDefaults
{
    /// <summary>
    /// Every WAEndpointConfiguration starts with both Addresses and DefaultAddresses referring to
    /// this one array instance.
    /// </summary>
    public static readonly string[] DefaultWAHttpAddresses = ["127.0.0.1"];
}

public class EndpointConfiguration : ModelBase
{
    private string[] _addresses;
    private int _port;
    private bool _updateFirewall = true;

    public EndpointConfiguration(string[] defaultAddresses, int defaultPort)
    {
        // The fields are assigned directly, so construction raises no PropertyChanged, and
        // DefaultAddresses and DefaultPort keep the starting values after Addresses and Port
        // change.
        DefaultAddresses = _addresses = defaultAddresses;
        DefaultPort = _port = defaultPort;
    }

    public string[] DefaultAddresses { get; }
    public int DefaultPort { get; }

    public string[] Addresses
    {
        get => _addresses;
        set => SetProperty(ref _addresses, value);
    }

    public int Port
    {
        get => _port;
        set => SetProperty(ref _port, value);
    }

    public bool UpdateFirewall
    {
        get => _updateFirewall;
        set => SetProperty(ref _updateFirewall, value);
    }

    public bool Validate()
    {
        if (Addresses.Length == 0)
            return ErrorHandler.Current.ShowError("Please enter at least one address.");
        var invalid = Addresses.FirstOrDefault(address => !IPAddress.TryParse(address, out _));
        if (invalid != null)
            return ErrorHandler.Current.ShowError($"'{invalid}' is not a valid IP address.");
        // Port 0 and port 65536 are both rejected.
        if (Port is < 1 or > 65535)
            return ErrorHandler.Current.ShowError("The port must be between 1 and 65535.");
        return true;
    }
}

public class SSHEndpointConfiguration() : EndpointConfiguration(["0.0.0.0"], 22);

public class WAEndpointConfiguration() : EndpointConfiguration(EndpointDefaults.DefaultWAHttpAddresses, 8880);
