// Stand-in for the MacApi bridge's NSSearchPath: the standard folders (NSSearchPathForDirectoriesInDomains).
using Foundation;

namespace MacApi.AppKit;

public static class NSSearchPath
{
	/// <summary>
	/// The folders, with the home folder written as ~ unless tildes are expanded.
	/// </summary>
	public static string[] GetDirectories(NSSearchPathDirectory directory, NSSearchPathDomain domainMask, bool expandTilde)
	{
		var path = NSFileManager.SearchPath(directory, domainMask);
		if (path == null)
		{
			return Array.Empty<string>();
		}
		if (!expandTilde && path.StartsWith(NSFileManager.HomeDirectory, StringComparison.Ordinal))
		{
			path = "~" + path.Substring(NSFileManager.HomeDirectory.Length);
		}
		return new[] { path };
	}
}
