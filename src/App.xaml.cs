using System.IO;
using System.Windows;

namespace BuruPostInstaller;

public partial class App : Application
{
    public static string InstallerLogFilePath { get; } = Path.Combine(Path.GetTempPath(), "post-installer.log");
}
