namespace MailClient.Schedule.Itip;

public class ItipMessage
{
}
