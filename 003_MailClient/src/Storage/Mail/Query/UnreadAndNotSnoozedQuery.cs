namespace MailClient.Storage.Mail.Query;

public enum UnreadAndNotSnoozedQuery
{
	Query,
}
