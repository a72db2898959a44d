using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI.Controls.ControlTreeView;

namespace MailClient.Storage.Application.Contact;

/// <summary>
/// A node of the chat folder tree that belongs to a chat account (a special folder of it, or a base for the other chat nodes).
/// </summary>
public class ChatTreeNode : TreeNodeEx
{
	public ChatTreeNode(Control owner, IIMAccount account, ChatSpecialFolderType type)
	{
		Owner = owner;
		IMAccount = account;
		Type = type;
	}

	/// <summary>The tree control that shows the node.</summary>
	public Control Owner { get; }

	public IIMAccount IMAccount { get; }

	public ChatSpecialFolderType Type { get; }
}
