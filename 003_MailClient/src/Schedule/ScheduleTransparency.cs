namespace MailClient.Schedule;

public class ScheduleTransparency
{
}
