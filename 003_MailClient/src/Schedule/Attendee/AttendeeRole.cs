namespace MailClient.Schedule.Attendee;

public class AttendeeRole
{
}
