namespace MailClient.UI;

public class UIUtils
{
}
