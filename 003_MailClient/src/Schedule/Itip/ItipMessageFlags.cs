namespace MailClient.Schedule.Itip;

public enum ItipMessageFlags
{
	IsOutlook,
}
