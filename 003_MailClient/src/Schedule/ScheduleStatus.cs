namespace MailClient.Schedule;

public class ScheduleStatus
{
}
