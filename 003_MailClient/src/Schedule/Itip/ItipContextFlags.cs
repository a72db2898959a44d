namespace MailClient.Schedule.Itip;

public enum ItipContextFlags
{
	IsServerReply,
	None,
}
