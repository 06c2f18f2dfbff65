/*
 * Holds the finish-page choices for opening the web admin and the welcome page, both on by default
 * and both stored through ModelBase.SetProperty.
 */
using Rebex.SftpServer.Util;

namespace BuruPostInstaller.PostInstallationWizard.Steps.Models;

public class FinishConfiguration : ModelBase
{
    private bool _openWebAdmin = true;
    private bool _openWelcomePage = true;

    public bool OpenWebAdmin
    {
        get => _openWebAdmin;
        set => SetProperty(ref _openWebAdmin, value);
    }

    public bool OpenWelcomePage
    {
        get => _openWelcomePage;
        set => SetProperty(ref _openWelcomePage, value);
    }
}
