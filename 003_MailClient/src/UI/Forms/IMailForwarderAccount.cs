namespace MailClient.UI.Forms;

public interface IMailForwarderAccount
{
}
