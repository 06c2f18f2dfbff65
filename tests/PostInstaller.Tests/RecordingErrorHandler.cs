using System.Collections.Generic;
using Xunit;

namespace Rebex.BuruSftp.BuruPostInstaller.Tests;

/// <summary>
/// Records what the models report; tests that set it as ErrorHandler.Current share one collection.
/// </summary>
public class RecordingErrorHandler : IErrorHandler
{
    public List<string> Errors { get; } = new();

    public bool ShowError(string caption)
    {
        Errors.Add(caption);
        return false;
    }

    public bool ShowRecoverableError(string caption) => ShowError(caption);
}

[CollectionDefinition(nameof(ErrorHandler))]
public class ErrorHandlerCollection;
