namespace MailClient.Mac.Spotlight;

/// <summary>The kind of item a scratch pad entry is about.</summary>
public enum ItemType
{
	Mail,
	Contact,
	Event,
	Task,
	Note
}
