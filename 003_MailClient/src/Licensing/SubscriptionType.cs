namespace MailClient.Licensing;

/// <summary>The kind of a subscription; Other for a kind this version does not know.</summary>
public enum SubscriptionType
{
	Other,
	V8Trial,
	V9Trial,
}
