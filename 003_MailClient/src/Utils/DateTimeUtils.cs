namespace MailClient.Utils;

public class DateTimeUtils
{
}
