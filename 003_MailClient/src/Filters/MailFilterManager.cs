namespace MailClient.Filters;

public class MailFilterManager
{
}
