namespace MailClient;

public class TextCalendarHandler
{
}
