namespace MailClient.Import;

public enum ImportActionType
{
	Outlook,
}
