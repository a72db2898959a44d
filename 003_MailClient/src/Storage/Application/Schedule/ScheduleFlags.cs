namespace MailClient.Storage.Application.Schedule;

public enum ScheduleFlags
{
	FromDifferentCalendar,
}
