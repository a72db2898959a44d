namespace MailClient.Storage.Query;

public enum QueryMatchType
{
	Contains,
	ContainsIgnoreCase,
	Greater,
}
