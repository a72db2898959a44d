namespace MailClient.Schedule.Itip;

public enum ItipType
{
	Cancel,
	Decline,
}
