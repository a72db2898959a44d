// Stand-in for macOS Foundation's NSTask: a child process, started through System.Diagnostics.Process.
using System.Diagnostics;
using MacApi.AppKit;

namespace Foundation;

public class NSTask : NSObject
{
	private Process? process;

	public string? LaunchPath { get; set; }

	public string[]? Arguments { get; set; }

	/// <summary>
	/// An NSPipe receives the output on its read handle; anything else leaves it with this process.
	/// </summary>
	public NSObject? StandardOutput { get; set; }

	public int ProcessIdentifier => process?.Id ?? 0;

	public static NSTask LaunchFromPath(string path, string[] arguments)
	{
		var task = new NSTask { LaunchPath = path, Arguments = arguments };
		task.Launch();
		return task;
	}

	public void Launch()
	{
		var info = new ProcessStartInfo(LaunchPath ?? throw new InvalidOperationException("launch path not set"), string.Join(" ", (Arguments ?? Array.Empty<string>()).Select(Quote)))
		{
			UseShellExecute = false,
			RedirectStandardOutput = StandardOutput is NSPipe,
		};
		process = Process.Start(info) ?? throw new InvalidOperationException("launch path not accessible");
		if (StandardOutput is NSPipe pipe)
		{
			pipe.ReadHandle.Attach(process.StandardOutput.BaseStream);
		}
	}

	private static string Quote(string argument)
	{
		if (argument.Length > 0 && argument.All(c => !char.IsWhiteSpace(c) && c != '"' && c != '\\'))
		{
			return argument;
		}
		return "\"" + argument.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
	}
}
