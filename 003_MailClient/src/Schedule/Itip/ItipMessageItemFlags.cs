namespace MailClient.Schedule.Itip;

[Flags]
public enum ItipMessageItemFlags
{
	None = 0,
	/// <summary>The item has been applied to the calendar already.</summary>
	Processed = 1
}
