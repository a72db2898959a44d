namespace MailClient.Schedule;

public interface IScheduleObject
{
}
