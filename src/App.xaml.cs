/*
 * Starts the wizard: installs the Windows error handler, parses the command line, registers the
 * server services in a Windsor container and opens the wizard window with that container's kernel
 * and the options. Bad arguments are reported and the application ends with exit code 1 before any
 * window opens.
 */
using System;
using System.IO;
using System.Windows;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using BuruPostInstaller.PostInstallationWizard;
using BuruPostInstaller.PostInstallationWizard.Steps.Models;
using BuruPostInstaller.Services;
using Rebex.BuruSftp.BuruPostInstaller;
using Rebex.SftpServer;

namespace BuruPostInstaller;

public partial class App : Application
{
    /// <summary>
    /// WizardStepInstallation appends one line per task to this file.
    /// </summary>
    public static string InstallerLogFilePath { get; } = Path.Combine(Path.GetTempPath(), "post-installer.log");

    private void App_OnStartup(object sender, StartupEventArgs e)
    {
        // Set before parsing so that a parse error can already be shown.
        ErrorHandler.Current = new ErrorHandlerWin();
        PostInstallerOptions options;
        try
        {
            options = PostInstallerOptions.Parse(e.Args);
        }
        catch (ArgumentException ex)
        {
            ErrorHandler.Current.ShowError(ex.Message);
            // Exit code 1 marks bad arguments; the return keeps the wizard from being created.
            Shutdown(1);
            return;
        }

        var container = new WindsorContainer();
        // Windsor's default lifestyle is singleton, so the ServerInfoProvider that LicenseService
        // receives is the same instance other resolves return.
        container.Register(
            Component.For<ServerInfoProvider>(),
            Component.For<LicenseService>(),
            Component.For<UserService>());
        new WizardWindow(new InstallationConfiguration(container.Kernel, options)).Show();
    }
}
