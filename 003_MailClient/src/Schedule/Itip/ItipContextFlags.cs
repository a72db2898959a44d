namespace MailClient.Schedule.Itip;

[Flags]
public enum ItipContextFlags
{
	None = 0,
	/// <summary>The message is the server's own reply on behalf of an attendee.</summary>
	IsServerReply = 1
}
