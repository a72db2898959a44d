namespace MailClient.UI.Forms;

public class MailParts
{
}
