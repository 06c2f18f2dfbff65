namespace Rebex.BuruSftp.BuruPostInstaller;

public interface IErrorHandler
{
    /// <summary>
    /// Reports an error that stops the current step; returns false.
    /// </summary>
    bool ShowError(string message);

    /// <summary>
    /// Reports an error and asks whether to go on; true to continue.
    /// </summary>
    bool ShowRecoverableError(string message);
}

public static class ErrorHandler
{
    public static IErrorHandler Current { get; set; } = null!;
}
