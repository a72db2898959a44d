namespace MailClient.UI.Forms;

public interface IAccountConfigurationWithEmailAddress
{
}
