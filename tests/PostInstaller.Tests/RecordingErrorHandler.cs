using System.Collections.Generic;
using Xunit;

namespace Rebex.BuruSftp.BuruPostInstaller.Tests;

/// <summary>
/// Records what the models report; tests that set it as ErrorHandler.Current share one collection.
/// </summary>
public class RecordingErrorHandler : IErrorHandler
{
    public List<string> Errors { get; } = new();

    public bool ShowError(string message)
    {
        Errors.Add(message);
        return false;
    }

    public bool ShowRecoverableError(string message) => ShowError(message);
}

[CollectionDefinition(nameof(ErrorHandler))]
public class ErrorHandlerCollection;
