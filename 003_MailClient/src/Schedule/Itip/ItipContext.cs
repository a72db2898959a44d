namespace MailClient.Schedule.Itip;

public class ItipContext
{
}
