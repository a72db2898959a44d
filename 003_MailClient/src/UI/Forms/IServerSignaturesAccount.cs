namespace MailClient.UI.Forms;

public interface IServerSignaturesAccount
{
}
