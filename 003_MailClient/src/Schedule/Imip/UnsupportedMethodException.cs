namespace MailClient.Schedule.Imip;

public class UnsupportedMethodException : Exception
{
}
