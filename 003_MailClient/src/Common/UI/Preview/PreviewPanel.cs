using System.Diagnostics;

namespace MailClient.Common.UI.Preview;

/// <summary>
/// The Quick Look panel of macOS, which previews files.
/// </summary>
public static class PreviewPanel
{
	private const string QuickLookTool = "/usr/bin/qlmanage";

	/// <summary>
	/// Whether files can be previewed (the Quick Look tool is there).
	/// </summary>
	public static bool IsSupported => File.Exists(QuickLookTool);

	/// <summary>
	/// Shows the files in the Quick Look panel; false when it could not be opened.
	/// </summary>
	public static bool Show(IEnumerable<string> fileNames)
	{
		List<string> files = fileNames.Where(File.Exists).ToList();
		if (files.Count == 0 || !IsSupported)
			return false;
		var startInfo = new ProcessStartInfo(QuickLookTool) { UseShellExecute = false, CreateNoWindow = true };
		startInfo.Arguments = "-p " + string.Join(" ", files.Select(f => "\"" + f.Replace("\"", "\\\"") + "\""));
		try
		{
			using Process? process = Process.Start(startInfo);
			return process != null;
		}
		catch (System.ComponentModel.Win32Exception)
		{
			return false;
		}
	}
}
