namespace MailClient.Schedule.Imip;

public class DateTimeProperty
{
}
