namespace MailClient.UI.Controls.Chat;

/// <summary>
/// The folder where the files of chat messages are kept after they were downloaded.
/// </summary>
public static class FileCache
{
	/// <summary>
	/// The folder of the cache (created when missing).
	/// </summary>
	public static string Folder
	{
		get
		{
			string folder = Path.Combine(Path.GetTempPath(), "MailClient", "ChatFiles");
			Directory.CreateDirectory(folder);
			return folder;
		}
	}

	/// <summary>
	/// The path of a cached file; characters that a file name cannot hold are replaced.
	/// </summary>
	public static string GetPath(string fileName)
	{
		char[] invalid = Path.GetInvalidFileNameChars();
		string safe = new string((fileName ?? string.Empty).Select(c => invalid.Contains(c) ? '_' : c).ToArray());
		return Path.Combine(Folder, safe);
	}
}
