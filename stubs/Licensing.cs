// Stand-in for the SFTP server's licensing (Rebex.SftpServer.Licensing), which can't be had here.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Rebex.SftpServer.Licensing;

public enum LicenseIssue
{
    Invalid,
    LicenseExpired,
    SupportContractExpired,
}

public static class LicenseDefaults
{
    public static readonly TimeSpan TrialPeriod = TimeSpan.FromDays(30);
}

public static class LicenseData
{
    public static string LicenseErrorDescription(LicenseIssue issue) => issue switch
    {
        LicenseIssue.LicenseExpired => "The license has expired.",
        LicenseIssue.SupportContractExpired => "The support contract ended before this version was released.",
        _ => "The license is not valid.",
    };
}

public class TrialLicense
{
    private readonly string _text;

    private TrialLicense(string text) => _text = text;

    public static TrialLicense Create(Version version, DateTime expires)
        => new($"trial;{version};{expires:yyyy-MM-dd}");

    /// <summary>
    /// The license text followed by its HMAC-SHA256 signature under the given key.
    /// </summary>
    public string Issue(byte[] signingKey)
        => _text + ";" + Convert.ToBase64String(HMACSHA256.HashData(signingKey, Encoding.UTF8.GetBytes(_text)));
}
