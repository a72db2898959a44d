namespace MailClient.UI.Forms;

public interface IRule
{
}
