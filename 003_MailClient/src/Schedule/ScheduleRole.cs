namespace MailClient.Schedule;

public class ScheduleRole
{
}
