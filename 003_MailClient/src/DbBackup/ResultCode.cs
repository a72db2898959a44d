namespace MailClient.DbBackup;

public enum ResultCode
{
	GeneralError,
}
