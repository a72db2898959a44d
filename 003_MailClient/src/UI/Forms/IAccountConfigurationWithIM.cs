namespace MailClient.UI.Forms;

public interface IAccountConfigurationWithIM
{
}
