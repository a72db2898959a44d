namespace MailClient.UI.Forms;

public class MailAddressTuple
{
}
