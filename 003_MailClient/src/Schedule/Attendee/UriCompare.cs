namespace MailClient.Schedule.Attendee;

public class UriCompare
{
}
