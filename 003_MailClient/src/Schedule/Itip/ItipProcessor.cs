namespace MailClient.Schedule.Itip;

public static class ItipProcessor
{
}
