using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI.Controls.ControlTreeView;

namespace MailClient.Storage.Application.Contact;

/// <summary>
/// The node of a chat account in the chat folder tree.
/// </summary>
public class ChatAccountTreeNode : ChatTreeNode
{
	public ChatAccountTreeNode(Control owner, IIMAccount account)
		: base(owner, account, ChatSpecialFolderType.Chat)
	{
	}

	public IAccount? Account => IMAccount as IAccount;
}
