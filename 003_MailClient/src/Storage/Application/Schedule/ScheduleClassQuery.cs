namespace MailClient.Storage.Application.Schedule;

public class ScheduleClassQuery
{
}
