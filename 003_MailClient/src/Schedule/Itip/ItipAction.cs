namespace MailClient.Schedule.Itip;

public class ItipAction
{
}
