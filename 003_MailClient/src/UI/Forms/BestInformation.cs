namespace MailClient.UI.Forms;

public class BestInformation
{
}
