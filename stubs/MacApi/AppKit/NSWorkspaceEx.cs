// Stand-in for the MacApi bridge's NSWorkspaceEx: launches an application with arguments.
using System.Diagnostics;

namespace MacApi.AppKit;

public static class NSWorkspaceEx
{
	/// <summary>
	/// Starts the program with the arguments and returns its process id, or 0 when it cannot be
	/// started. A new process comes to the front by itself, so activation needs no step here.
	/// </summary>
	public static int LaunchApplicationForPath(string path, string[] arguments, bool activate)
	{
		try
		{
			var info = new ProcessStartInfo(path, string.Join(" ", arguments.Select(a => "\"" + a.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"")))
			{
				UseShellExecute = false,
			};
			using var process = Process.Start(info);
			return process?.Id ?? 0;
		}
		catch (System.ComponentModel.Win32Exception)
		{
			return 0;
		}
	}
}
