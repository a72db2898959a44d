namespace MailClient.UI.Forms;

public class SmimeComposeProcess
{
}
