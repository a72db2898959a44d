namespace MailClient;

public enum Replace
{
	FileLock,
}
