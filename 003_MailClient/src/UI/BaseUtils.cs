namespace MailClient.UI;

public class BaseUtils
{
}
