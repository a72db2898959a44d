namespace MailClient.Storage.Backup;

/// <summary>
/// The backups found in a backup folder.
/// </summary>
public class BackupFilesCollection
{
	public BackupFilesCollection(string backupPath)
	{
		BackupPath = backupPath;
	}

	public string BackupPath { get; }

	/// <summary>The backup zip files of the folder, oldest first.</summary>
	public List<BackupZipFile> GetBackupFiles()
	{
		if (!Directory.Exists(BackupPath))
			return new List<BackupZipFile>();
		return Directory.GetFiles(BackupPath, "*.zip").Select(f => new BackupZipFile(f)).OrderBy(f => f.Date).ToList();
	}
}
