namespace MailClient.UI.Forms;

public interface ISynchronizableMailAccount
{
}
