namespace MailClient.Licensing;

public enum SubscriptionType
{
	V8Trial,
	V9Trial,
}
