namespace MailClient.UI.Forms;

public class MailRecipientInfo
{
}
