namespace MailClient.Schedule.OnlineMeeting;

public class OnlineMeetingProperties
{
}
