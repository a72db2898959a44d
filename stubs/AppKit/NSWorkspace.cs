// Stand-in for macOS AppKit's NSWorkspace: opens files and URLs with the desktop's default
// applications (xdg-open, xdg-mime on this host) and has its own notification center.
using System.Diagnostics;
using Foundation;

namespace AppKit;

public class NSWorkspace : NSObject
{
	private NSWorkspace()
	{
	}

	public static NSWorkspace SharedWorkspace { get; } = new NSWorkspace();

	public static NSString WillPowerOffNotification { get; } = new NSString("NSWorkspaceWillPowerOffNotification");

	public static NSString DidWakeNotification { get; } = new NSString("NSWorkspaceDidWakeNotification");

	/// <summary>
	/// Workspace notifications go through this center, not the default one.
	/// </summary>
	public NSNotificationCenter NotificationCenter { get; } = new NSNotificationCenter();

	public bool OpenFile(string fullPath) => File.Exists(fullPath) || Directory.Exists(fullPath) ? Open(fullPath) : false;

	public bool OpenUrl(NSUrl url) => Open(url.AbsoluteString);

	/// <summary>
	/// Shows the file in the file manager; the desktop has no selection request, so the folder
	/// holding it is opened.
	/// </summary>
	public bool SelectFile(string fullPath, string rootFullPath)
	{
		var folder = Directory.Exists(fullPath) ? fullPath : Path.GetDirectoryName(fullPath);
		return !string.IsNullOrEmpty(folder) && Directory.Exists(folder) && Open(folder!);
	}

	/// <summary>
	/// The desktop entry of the application that opens the URL's scheme, or null when none does.
	/// </summary>
	public NSUrl? UrlForApplication(NSUrl url)
	{
		var scheme = url.Scheme;
		if (string.IsNullOrEmpty(scheme))
		{
			return null;
		}
		var desktopFile = Run("xdg-mime", "query default x-scheme-handler/" + scheme)?.Trim();
		return string.IsNullOrEmpty(desktopFile) ? null : new NSUrl("file:///usr/share/applications/" + desktopFile);
	}

	private static bool Open(string target)
	{
		try
		{
			using var process = Process.Start(new ProcessStartInfo("xdg-open", "\"" + target.Replace("\"", "\\\"") + "\"") { UseShellExecute = false });
			return process != null;
		}
		catch (System.ComponentModel.Win32Exception)
		{
			return false;
		}
	}

	private static string? Run(string file, string arguments)
	{
		try
		{
			using var process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true });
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

	/// <summary>
	/// Typed observers of the workspace notifications.
	/// </summary>
	public static class Notifications
	{
		public static NSObject ObserveDidWake(EventHandler<NSNotificationEventArgs> handler) =>
			SharedWorkspace.NotificationCenter.AddObserver(DidWakeNotification, n => handler(null, new NSNotificationEventArgs(n)));
	}
}
