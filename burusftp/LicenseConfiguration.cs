/*
 * Models for the wizard's license page. LicenseConfigurationFresh serves a new install and chooses
 * between the trial and an entered key. LicenseConfigurationUpgrade reads the current license
 * state from ServerInfoProvider once, at construction, and offers to keep that license. Each
 * Validate asks for a key that is not blank unless the trial or the current license is chosen.
 */
using Rebex.SftpServer;
using Rebex.SftpServer.Licensing;
using Rebex.SftpServer.Util;

namespace Rebex.BuruSftp.BuruPostInstaller;

public class LicenseConfigurationFresh : ModelBase
{
    private bool _isTrial = true;
    private string _licenseKey = "";

    public bool IsTrial
    {
        get => _isTrial;
        set => SetProperty(ref _isTrial, value);
    }

    public string LicenseKey
    {
        get => _licenseKey;
        set => SetProperty(ref _licenseKey, value);
    }

    public bool Validate()
    {
        // A key of only spaces counts as missing.
        if (!IsTrial && string.IsNullOrWhiteSpace(LicenseKey))
            return ErrorHandler.Current.ShowError("Please enter a license key or choose the trial.");
        return true;
    }
}

public class LicenseConfigurationUpgrade : ModelBase
{
    /// <summary>
    /// Captured once; later changes to the provider's LicenseLoadResult are not seen by this model.
    /// </summary>
    private readonly LicenseIssue? _currentIssue;
    private bool _useCurrent;
    private string _licenseKey = "";

    public LicenseConfigurationUpgrade(ServerInfoProvider serverInfoProvider)
    {
        _currentIssue = serverInfoProvider.LicenseLoadResult.Issue;
        // Keeping the current license starts checked only when the loaded license has no issue.
        _useCurrent = CurrentLicenseValid;
    }

    public bool CurrentLicenseValid => _currentIssue == null;

    /// <summary>
    /// With an issue, the text comes from LicenseData for that issue; with none, a fixed sentence
    /// is shown.
    /// </summary>
    public string CurrentLicenseDescription => _currentIssue is { } issue
        ? LicenseData.LicenseErrorDescription(issue)
        : "The current license is valid.";

    public bool UseCurrent
    {
        get => _useCurrent;
        set => SetProperty(ref _useCurrent, value);
    }

    public string LicenseKey
    {
        get => _licenseKey;
        set => SetProperty(ref _licenseKey, value);
    }

    public bool Validate()
    {
        // Whitespace-only keys are rejected here too, unless the current license is kept.
        if (!UseCurrent && string.IsNullOrWhiteSpace(LicenseKey))
            return ErrorHandler.Current.ShowError("Please enter a license key or keep the current license.");
        return true;
    }
}
