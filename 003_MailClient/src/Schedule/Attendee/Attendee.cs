namespace MailClient.Schedule.Attendee;

public class Attendee
{
}
