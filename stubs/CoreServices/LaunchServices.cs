// Stand-in for macOS CoreServices' LaunchServices: the default application of a URL scheme, kept
// by the desktop's MIME associations (xdg-mime); an application is named by its desktop entry.
using System.Diagnostics;

namespace CoreServices;

public static class LaunchServices
{
	/// <summary>
	/// The identifier of the application that opens the scheme, or null when none does.
	/// </summary>
	public static string? GetDefaultHandlerForUrlScheme(string scheme)
	{
		var entry = Run("query default x-scheme-handler/" + scheme)?.Trim();
		if (string.IsNullOrEmpty(entry))
		{
			return null;
		}
		return entry!.EndsWith(".desktop", StringComparison.Ordinal) ? entry.Substring(0, entry.Length - ".desktop".Length) : entry;
	}

	/// <summary>
	/// Makes the application the default for the scheme; 0 on success, -1 (an error status)
	/// otherwise.
	/// </summary>
	public static int SetDefaultHandlerForUrlScheme(string scheme, string bundleId)
	{
		return Run($"default \"{bundleId}.desktop\" x-scheme-handler/{scheme}") != null ? 0 : -1;
	}

	private static string? Run(string arguments)
	{
		try
		{
			using var process = Process.Start(new ProcessStartInfo("xdg-mime", arguments) { UseShellExecute = false, RedirectStandardOutput = true });
			if (process == null)
			{
				return null;
			}
			var output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return process.ExitCode == 0 ? output : null;
		}
		catch (System.ComponentModel.Win32Exception)
		{
			return null;
		}
	}
}
