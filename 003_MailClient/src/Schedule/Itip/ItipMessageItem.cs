namespace MailClient.Schedule.Itip;

public class ItipMessageItem
{
}
