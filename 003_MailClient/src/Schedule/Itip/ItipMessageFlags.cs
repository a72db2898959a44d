namespace MailClient.Schedule.Itip;

[Flags]
public enum ItipMessageFlags
{
	None = 0,
	/// <summary>The message was made by Outlook.</summary>
	IsOutlook = 1
}
