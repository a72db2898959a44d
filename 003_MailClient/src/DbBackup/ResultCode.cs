namespace MailClient.DbBackup;

/// <summary>
/// Exit codes of the backup tool (/dbbackup).
/// </summary>
public enum ResultCode
{
	Success = 0,
	GeneralError = 1,
	Cancelled = 3,
	DatabaseDirectoryNotFound = 4,
	BackupDirectoryNotAccessible = 5,
	NoBackupFiles = 6,
}
