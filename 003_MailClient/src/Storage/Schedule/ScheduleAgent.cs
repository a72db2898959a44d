namespace MailClient.Storage.Schedule;

public enum ScheduleAgent
{
	Client,
}
