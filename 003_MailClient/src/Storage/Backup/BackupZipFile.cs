namespace MailClient.Storage.Backup;

/// <summary>
/// One backup of the data store: a zip file in the backup folder.
/// </summary>
public class BackupZipFile
{
	public BackupZipFile(string path)
	{
		Path = path;
		Date = File.GetLastWriteTime(path);
	}

	public string Path { get; }

	public DateTime Date { get; }

	public override string ToString() => $"{Date:g} ({System.IO.Path.GetFileName(Path)})";
}
