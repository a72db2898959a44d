namespace MailClient.Schedule.OnlineMeeting;

public class OnlineMeetingOptions
{
}
