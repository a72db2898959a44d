namespace MailClient.UI;

public class BaseTextHelpers
{
}
