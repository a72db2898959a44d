namespace MailClient.Schedule.Event;

public class UnsupportedFields
{
}
