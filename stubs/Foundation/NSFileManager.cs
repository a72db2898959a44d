// Stand-in for macOS Foundation's NSFileManager: file operations and the standard folders, laid
// out as on macOS under the home folder ($HOME/Library, $HOME/Downloads, ...).
namespace Foundation;

public class NSFileManager : NSObject
{
	public static NSFileManager DefaultManager { get; } = new NSFileManager();

	public static string HomeDirectory => Environment.GetEnvironmentVariable("HOME") is { Length: > 0 } home ? home : Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);

	public static string UserName => Environment.UserName;

	/// <summary>
	/// Only the user domain is answered, so other domains give an empty array here, whereas
	/// Foundation can also return folders of the local, network and system domains.
	/// </summary>
	public NSUrl[] GetUrls(NSSearchPathDirectory directory, NSSearchPathDomain domains)
	{
		var path = SearchPath(directory, domains);
		return path == null ? Array.Empty<NSUrl>() : new[] { new NSUrl(path, true) };
	}

	/// <summary>
	/// The folder's URL, created first when asked to; null with the error when it cannot be.
	/// </summary>
	public NSUrl? GetUrl(NSSearchPathDirectory directory, NSSearchPathDomain domain, NSUrl? appropriateForUrl, bool shouldCreate, out NSError? error)
	{
		error = null;
		var path = SearchPath(directory, domain);
		if (path == null)
		{
			error = new NSError(new NSString("NSCocoaErrorDomain"), 4);
			return null;
		}
		try
		{
			if (shouldCreate)
			{
				Directory.CreateDirectory(path);
			}
		}
		catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
		{
			error = FromException(ex);
			return null;
		}
		return new NSUrl(path, true);
	}

	public NSUrl GetTemporaryDirectory() => new NSUrl(Path.GetTempPath(), true);

	public bool FileExists(string path) => File.Exists(path) || Directory.Exists(path);

	/// <summary>
	/// Copies a file or a whole folder; an existing target is an error, as with -copyItemAtPath:.
	/// </summary>
	public bool Copy(string srcPath, string dstPath, out NSError? error)
	{
		error = null;
		try
		{
			if (FileExists(dstPath))
			{
				throw new IOException($"\"{dstPath}\" already exists.");
			}
			if (Directory.Exists(srcPath))
			{
				CopyDirectory(srcPath, dstPath);
			}
			else
			{
				File.Copy(srcPath, dstPath);
			}
			return true;
		}
		catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
		{
			error = FromException(ex);
			return false;
		}
	}

	public bool Remove(string path, out NSError? error)
	{
		error = null;
		try
		{
			if (Directory.Exists(path))
			{
				Directory.Delete(path, true);
			}
			else if (File.Exists(path))
			{
				File.Delete(path);
			}
			else
			{
				throw new FileNotFoundException($"\"{path}\" does not exist.", path);
			}
			return true;
		}
		catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
		{
			error = FromException(ex);
			return false;
		}
	}

	/// <summary>
	/// Enumerates the paths under the folder, relative to it; null when the folder is missing.
	/// </summary>
	public NSDirectoryEnumerator? GetEnumerator(string path)
	{
		if (!Directory.Exists(path))
		{
			return null;
		}
		var root = Path.GetFullPath(path).TrimEnd('/') + "/";
		return new NSDirectoryEnumerator(Directory.EnumerateFileSystemEntries(root, "*", SearchOption.AllDirectories).Select(p => p.Substring(root.Length)));
	}

	/// <summary>
	/// This stub knows only these four folders, and any other, such as Documents or Desktop, gives
	/// null here, while Foundation answers those too.
	/// </summary>
	internal static string? SearchPath(NSSearchPathDirectory directory, NSSearchPathDomain domain)
	{
		if (!domain.HasFlag(NSSearchPathDomain.User))
		{
			return null;
		}
		var library = Path.Combine(HomeDirectory, "Library");
		switch (directory)
		{
			case NSSearchPathDirectory.LibraryDirectory:
				return library;
			case NSSearchPathDirectory.CachesDirectory:
				return Path.Combine(library, "Caches");
			case NSSearchPathDirectory.ApplicationSupportDirectory:
				return Path.Combine(library, "Application Support");
			case NSSearchPathDirectory.DownloadsDirectory:
				return Path.Combine(HomeDirectory, "Downloads");
			default:
				return null;
		}
	}

	/// <summary>
	/// Errors carry the HResult of the .NET exception as their code rather than the Cocoa file
	/// error codes Foundation reports.
	/// </summary>
	private static NSError FromException(Exception ex)
	{
		return new NSError(new NSString("NSCocoaErrorDomain"), ex.HResult, new NSDictionary(NSError.LocalizedDescriptionKey, new NSString(ex.Message)));
	}

	private static void CopyDirectory(string source, string target)
	{
		Directory.CreateDirectory(target);
		foreach (var file in Directory.GetFiles(source))
		{
			File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
		}
		foreach (var folder in Directory.GetDirectories(source))
		{
			CopyDirectory(folder, Path.Combine(target, Path.GetFileName(folder)));
		}
	}
}
