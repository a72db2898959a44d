namespace MailClient.Utils;

/// <summary>
/// The application's temporary files: all in one folder under the system's temporary folder,
/// cleared when the application starts and ends.
/// </summary>
public static class TemporaryFilesManager
{
	private static readonly object syncLock = new();

	/// <summary>The folder holding the temporary files (created when first needed).</summary>
	public static string TempDirectory
	{
		get
		{
			string path = Path.Combine(Path.GetTempPath(), "MailClient", Environment.UserName);
			Directory.CreateDirectory(path);
			return path;
		}
	}

	/// <summary>A new, empty folder in the temporary folder.</summary>
	public static string CreateTemporarySubfolder()
	{
		lock (syncLock)
		{
			string path;
			do
			{
				path = Path.Combine(TempDirectory, Guid.NewGuid().ToString("N").Substring(0, 12));
			}
			while (Directory.Exists(path) || File.Exists(path));
			Directory.CreateDirectory(path);
			return path;
		}
	}

	/// <summary>A path for a temporary file named <paramref name="fileName"/>, in a folder of its own so the name is kept.</summary>
	public static string GetTemporaryFileName(string fileName) => GetTemporaryFileName(fileName, true);

	/// <summary>
	/// A path for a temporary file named <paramref name="fileName"/>: in a folder of its own when
	/// <paramref name="ownFolder"/> is set (the name kept), else in the temporary folder itself
	/// (the name changed if taken). No file is created.
	/// </summary>
	public static string GetTemporaryFileName(string fileName, bool ownFolder)
	{
		string name = BasePathUtils.CreateValidFilename(string.IsNullOrWhiteSpace(fileName) ? "file" : Path.GetFileName(fileName));
		if (ownFolder)
			return Path.Combine(CreateTemporarySubfolder(), name);
		lock (syncLock)
			return BasePathUtils.GenerateUnique(TempDirectory, name);
	}

	/// <summary>Deletes everything in the temporary folder that is not in use.</summary>
	public static void ClearTempDir()
	{
		string path = Path.Combine(Path.GetTempPath(), "MailClient", Environment.UserName);
		if (Directory.Exists(path))
			CleanDirectoryRecursive(new DirectoryInfo(path));
	}

	/// <summary>Deletes the files and folders inside <paramref name="directory"/>, skipping those in use.</summary>
	public static void CleanDirectoryRecursive(DirectoryInfo directory)
	{
		if (!directory.Exists)
			return;
		foreach (var file in directory.GetFiles())
		{
			try
			{
				file.Attributes = FileAttributes.Normal;
				file.Delete();
			}
			catch (Exception e) when (e is IOException or UnauthorizedAccessException)
			{
			}
		}
		foreach (var subdirectory in directory.GetDirectories())
		{
			CleanDirectoryRecursive(subdirectory);
			try
			{
				subdirectory.Delete(false);
			}
			catch (Exception e) when (e is IOException or UnauthorizedAccessException)
			{
			}
		}
	}
}
