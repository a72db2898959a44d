using System.ComponentModel;
using System.Diagnostics;

namespace MailClient.Common.UI;

/// <summary>The product's help.</summary>
public static class Documentation
{
	/// <summary>The address of the help pages on the product's site.</summary>
	public static string WebHelpUrl => BrandingUtils.AppendUserQueryParamsToUrl(BrandingUtils.WebSite + "help");

	/// <summary>Opens the help pages on the product's site in the browser (nothing when no program handles them).</summary>
	public static void OpenWebHelp()
	{
		try
		{
			Process.Start(new ProcessStartInfo(WebHelpUrl) { UseShellExecute = true });
		}
		catch (Win32Exception)
		{
		}
		catch (InvalidOperationException)
		{
		}
	}
}
