namespace MailClient.Schedule.Itip;

public class ItipStore
{
}
