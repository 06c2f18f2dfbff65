/*
 * Turns the installer's command-line arguments into flags and a signing key. The flags may come in
 * any order, and repeating one is harmless; for a repeated key option, the last value wins. An
 * unknown argument, or the key option given last with no value, throws ArgumentException, which
 * App reports before ending.
 */
using System;

namespace BuruPostInstaller.Services;

/// <summary>
/// The command line that the installer starts the wizard with.
/// </summary>
public class PostInstallerOptions
{
    public bool Upgrade { get; private set; }
    public bool ResumeSsh { get; private set; }
    public bool ResumeWa { get; private set; }
    /// <summary>
    /// Stays empty when the option is not given.
    /// </summary>
    public string TrialLicenseSigningKey { get; private set; } = "";

    /// <exception cref="ArgumentException">An unknown option, or a missing value.</exception>
    public static PostInstallerOptions Parse(string[] args)
    {
        var options = new PostInstallerOptions();
        for (var i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--upgrade":
                    options.Upgrade = true;
                    break;
                case "--resume-ssh":
                    options.ResumeSsh = true;
                    break;
                case "--resume-wa":
                    options.ResumeWa = true;
                    break;
                // When this option is the last argument, the guard fails and it falls to default,
                // so ["--upgrade", "--trial-license-signing-key"] throws; the ++i consumes the
                // value so it is never read as an option.
                case "--trial-license-signing-key" when i + 1 < args.Length:
                    options.TrialLicenseSigningKey = args[++i];
                    break;
                default:
                    // Matching is exact and case-sensitive, so "--Upgrade" is unknown.
                    throw new ArgumentException($"Unknown option or missing value: {args[i]}");
            }
        }
        return options;
    }
}
