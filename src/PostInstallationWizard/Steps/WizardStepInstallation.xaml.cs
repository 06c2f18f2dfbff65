/*
 * Runs the installation tasks one by one on the UI thread when the step is loaded, yielding before
 * each so the list can show progress. Run records each task's outcome in its Status, adds its log
 * to Context.Logs, shows any extra content and appends a line to the installer log. After the loop
 * ends, Context.IsFailed is set from the statuses and Next is enabled; Back stays disabled
 * throughout.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

using BuruPostInstaller.PostInstallationWizard.Steps.Models;
using Rebex.BuruSftp.BuruPostInstaller;

namespace BuruPostInstaller.PostInstallationWizard.Steps;

/// <summary>
/// Runs the installation tasks in order and shows their progress.
/// </summary>
public partial class WizardStepInstallation : WizardStepControl<InstallationConfiguration>
{
    /// <summary>
    /// Becomes true only when the loop has ended, whether all tasks ran or the user stopped; until
    /// then Next stays disabled.
    /// </summary>
    private bool _finished;

    public WizardStepInstallation(InstallationConfiguration config)
        : base(config)
    {
        InitializeComponent();
    }

    public override bool CanPrev => false;

    public override bool CanNext => _finished;

    private async void OnLoaded(object sender, RoutedEventArgs e)
    {
        var tasks = Context.GenerateTasks();
        lstTasks.ItemsSource = tasks;
        foreach (var task in tasks)
        {
            // Lets the list repaint before the task blocks the UI thread.
            await Dispatcher.Yield(DispatcherPriority.Background);
            // When the user declines to continue, the remaining tasks are not run.
            if (!Run(task))
                break;
        }

        // True when any task failed, even if the user chose to go on after it.
        Context.IsFailed = tasks.Any(task => task.Status == InstallationTaskStatus.Failed);
        _finished = true;
        // WPF does not see _finished change, so this asks it to requery CanExecute and enable
        // Next.
        CommandManager.InvalidateRequerySuggested();
    }

    /// <returns>false when a task failed and the user chose not to go on.</returns>
    private bool Run(InstallationTask task)
    {
        var goOn = true;
        var message = "";
        task.Status = InstallationTaskStatus.Running;
        try
        {
            task.Do();
            // A task that set its own final status during Do keeps it; only a task still Running
            // is marked Completed.
            if (task.Status == InstallationTaskStatus.Running)
                task.Status = InstallationTaskStatus.Completed;
        }
        catch (Exception ex)
        {
            task.Status = InstallationTaskStatus.Failed;
            // Appended to the log line, as in "Start service: Failed: boom".
            message = ": " + ex.Message;
            // The handler's answer decides whether the loop goes on.
            goOn = ErrorHandler.Current.ShowRecoverableError($"{task.Caption} failed: {ex.Message}");
        }

        // Logs and extra content are added whether the task succeeded or failed.
        if (task.LogPath != null)
            Context.Logs.Add(new LogInfo(task.Caption, task.LogPath));
        if (task.AdditionalContentFunc != null)
            pnlAdditionalContent.Children.Add(task.AdditionalContentFunc());
        // One line per task in the form "caption: status", followed by the error message when
        // there is one.
        File.AppendAllText(App.InstallerLogFilePath, $"{task.Caption}: {task.Status}{message}{Environment.NewLine}");
        return goOn;
    }
}
