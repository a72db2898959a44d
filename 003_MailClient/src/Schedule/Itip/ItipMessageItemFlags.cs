namespace MailClient.Schedule.Itip;

public enum ItipMessageItemFlags
{
	Processed,
}
