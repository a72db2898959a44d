namespace MailClient.UI.Forms;

public class LocalRule
{
}
