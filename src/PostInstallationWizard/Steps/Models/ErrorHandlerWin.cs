/*
 * Shows installer errors as WPF message boxes, returning whether the installer may continue past
 * the error.
 */
using System.Windows;

using Rebex.BuruSftp.BuruPostInstaller;

namespace BuruPostInstaller.PostInstallationWizard.Steps.Models;

public class ErrorHandlerWin : IErrorHandler
{
    public bool ShowError(string message)
    {
        MessageBox.Show(message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        return false;
    }

    /// <summary>
    /// Only the OK button returns true; Cancel or closing the box returns false.
    /// </summary>
    public bool ShowRecoverableError(string message)
        => MessageBox.Show(
            message + " Do you wish to continue?",
            "Error",
            MessageBoxButton.OKCancel,
            MessageBoxImage.Exclamation) == MessageBoxResult.OK;
}
