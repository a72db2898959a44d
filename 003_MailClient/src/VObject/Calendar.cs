namespace MailClient.VObject;

public class Calendar
{
}
