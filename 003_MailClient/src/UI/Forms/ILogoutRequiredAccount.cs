namespace MailClient.UI.Forms;

public interface ILogoutRequiredAccount
{
}
