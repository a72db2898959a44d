namespace MailClient.Utils;

public class DateTimeRange
{
}
