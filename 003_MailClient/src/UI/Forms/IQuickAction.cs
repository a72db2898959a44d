namespace MailClient.UI.Forms;

public interface IQuickAction
{
}
