namespace MailClient.Schedule.Itip;

public class ItipException : Exception
{
}
