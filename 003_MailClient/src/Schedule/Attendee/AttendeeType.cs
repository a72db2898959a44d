namespace MailClient.Schedule.Attendee;

public class AttendeeType
{
}
