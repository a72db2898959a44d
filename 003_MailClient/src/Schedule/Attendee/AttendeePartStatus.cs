namespace MailClient.Schedule.Attendee;

public class AttendeePartStatus
{
}
