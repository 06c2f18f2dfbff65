/*
 * Model for the optional first user of the server. Validate passes at once when CreateUser is off;
 * otherwise it asks, in order, for a user name that is not blank, a password that is not empty and
 * a fully qualified directory, reporting only the first missing one.
 */
using System.IO;
using Rebex.SftpServer.Util;

namespace Rebex.BuruSftp.BuruPostInstaller;

public class UserSetupConfiguration : ModelBase
{
    private bool _createUser;
    private string _userName = "";
    private string _password = "";
    private string _directory = "";

    public bool CreateUser
    {
        get => _createUser;
        set => SetProperty(ref _createUser, value);
    }

    public string UserName
    {
        get => _userName;
        set => SetProperty(ref _userName, value);
    }

    public string Password
    {
        get => _password;
        set => SetProperty(ref _password, value);
    }

    public string Directory
    {
        get => _directory;
        set => SetProperty(ref _directory, value);
    }

    public bool Validate()
    {
        if (!CreateUser)
            return true;
        if (string.IsNullOrWhiteSpace(UserName))
            return ErrorHandler.Current.ShowError("Please enter a user name.");
        // Unlike the user name, a password of only spaces is accepted.
        if (string.IsNullOrEmpty(Password))
            return ErrorHandler.Current.ShowError("Please enter a password.");
        // "relative" fails, while a full path such as the temp directory passes.
        if (!Path.IsPathFullyQualified(Directory))
            return ErrorHandler.Current.ShowError("Please enter the full path of the user's directory.");
        return true;
    }
}
