namespace MailClient.Schedule;

public class ScheduleClass
{
}
