namespace MailClient.UI.Forms;

public class AccountGroupTreeNode
{
}
