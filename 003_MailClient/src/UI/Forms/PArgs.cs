namespace MailClient.UI.Forms;

public class PArgs
{
}
