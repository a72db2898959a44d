namespace MailClient.Storage.Application.Schedule;

public class ScheduleItem<T>
{
}
