using System.Diagnostics;

namespace MailClient.UI.Controls.Chat;

/// <summary>
/// Opens addresses (web pages, files) with the application the system has for them.
/// </summary>
public static class URLHelper
{
	public static void OpenUrl(string url)
	{
		if (string.IsNullOrEmpty(url))
			return;
		try
		{
			Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
		}
		catch (Exception ex) when (ex is System.ComponentModel.Win32Exception || ex is InvalidOperationException || ex is FileNotFoundException)
		{
			LogManager.Error("Opening " + url + " failed", ex);
		}
	}
}
