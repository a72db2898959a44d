namespace MailClient.UI;

public class UIRule
{
}
