/*
 * Model for whether a Windows service is registered and started right away. ServiceName is
 * virtual, so the web administration subclass gives its own name, and ToOptions packs that name
 * for the PostInstaller install methods. Validate rejects starting a service that is not
 * registered.
 */
using Rebex.SftpServer.Util;

namespace Rebex.BuruSftp.BuruPostInstaller;

public record ServiceOptions(string ServiceName);

public class ServiceConfiguration : ModelBase
{
    private bool _registerAsService;
    private bool _startImmediately;

    public bool RegisterAsService
    {
        get => _registerAsService;
        set => SetProperty(ref _registerAsService, value);
    }

    public bool StartImmediately
    {
        get => _startImmediately;
        set => SetProperty(ref _startImmediately, value);
    }

    public virtual string ServiceName => "SftpServer";

    public ServiceOptions ToOptions() => new(ServiceName);

    public bool Validate()
    {
        // Registering without starting is allowed; only the start-without-register case fails.
        if (StartImmediately && !RegisterAsService)
            return ErrorHandler.Current.ShowError("The service can be started only when it is registered.");
        return true;
    }
}

public class WAServiceConfiguration : ServiceConfiguration
{
    public override string ServiceName => "SftpServerWebAdmin";
}
