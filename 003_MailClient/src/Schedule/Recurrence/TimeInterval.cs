namespace MailClient.Schedule.Recurrence;

public class TimeInterval
{
}
