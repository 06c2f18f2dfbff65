/*
 * Represents one installation step that the wizard runs, with a caption, a status, an optional log
 * path and optional extra UI content. Do invokes the stored action and passes the task itself, so
 * the action can update the task's own properties. When a StartupLogSetup is supplied, Do reads
 * its log path before and after the action and stores any change in LogPath.
 */
using System;
using System.Windows;

using Rebex.BuruSftp.BuruPostInstaller;
using Rebex.SftpServer.Util;

namespace BuruPostInstaller.PostInstallationWizard.Steps.Models;

public class InstallationTask : ModelBase
{
    private readonly Action<InstallationTask> _action;

    private readonly StartupLogSetup? _startupLogSetup;

    public InstallationTask(string caption, Action action, StartupLogSetup? startupLogSetup = null)
    {
        _caption = caption;
        _startupLogSetup = startupLogSetup;

        // Wraps the parameterless action so both constructors store one Action<InstallationTask>
        // form; the task argument is ignored.
        _action = _ => action();
    }

    public InstallationTask(string caption, Action<InstallationTask> action, StartupLogSetup? startupLogSetup = null)
    {
        _caption = caption;
        _startupLogSetup = startupLogSetup;

        _action = action;
    }

    public void Do()
    {
        if (_startupLogSetup != null)
        {
            var logPathBeforeDo = _startupLogSetup.GetLogPath();
            try
            {
                _action(this);
            }
            finally
            {
                // Runs in a finally block, so a log path changed by a failing action is still
                // recorded before the exception leaves Do.
                var logPathAfterDo = _startupLogSetup.GetLogPath();
                if (logPathAfterDo != logPathBeforeDo)
                    LogPath = logPathAfterDo;
            }
        }
        else
        {
            _action(this);
        }
    }

    private string _caption;

    public string Caption
    {
        get => _caption;
        set => SetProperty(ref _caption, value);
    }

    private InstallationTaskStatus _status;

    public InstallationTaskStatus Status
    {
        get => _status;
        set => SetProperty(ref _status, value);
    }

    private string? _logPath;

    public string? LogPath
    {
        get => _logPath;
        set => SetProperty(ref _logPath, value);
    }

    private Func<UIElement>? _additionalContentFunc;

    public Func<UIElement>? AdditionalContentFunc
    {
        get => _additionalContentFunc;
        set => SetProperty(ref _additionalContentFunc, value);
    }
}
