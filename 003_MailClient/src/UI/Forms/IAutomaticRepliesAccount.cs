namespace MailClient.UI.Forms;

public interface IAutomaticRepliesAccount
{
}
