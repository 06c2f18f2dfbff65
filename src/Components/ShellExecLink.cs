/*
 * On click, hands the hyperlink's NavigateUri to the shell so its default handler opens it.
 */
using System.Diagnostics;
using System.Windows.Documents;

namespace BuruPostInstaller.Components
{
	public class ShellExecLink : Hyperlink
	{
		protected override void OnClick()
		{
			base.OnClick();
			var processStartInfo = new ProcessStartInfo(NavigateUri.ToString())
			{
				UseShellExecute = true,
			};
			Process.Start(processStartInfo);
		}
	}
}
