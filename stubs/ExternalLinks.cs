// Stand-in for the product's shared external links (Rebex.BuruSftp.Shared), which can't be had here.
namespace Rebex.BuruSftp.Shared;

public record InstallerLinks(string Buy);

public static class ExternalLinks
{
    public const string WelcomePage = "https://example.com/welcome";

    public static InstallerLinks InstallerInvalidLicense(string issue) => new($"https://example.com/buy?issue={issue}");
}
