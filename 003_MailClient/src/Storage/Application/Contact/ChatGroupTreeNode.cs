using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI.Controls.ControlTreeView;

namespace MailClient.Storage.Application.Contact;

/// <summary>
/// A group of a chat account's contacts (or the node of the contacts in no group).
/// </summary>
public class ChatGroupTreeNode : ChatTreeNode
{
	public ChatGroupTreeNode(Control owner, IIMAccount account, string name, bool noGroup)
		: base(owner, account, ChatSpecialFolderType.ContactFolder)
	{
		GroupName = name;
		NoGroup = noGroup;
	}

	/// <summary>The name of the group.</summary>
	public string GroupName { get; }

	/// <summary>Whether the node holds the contacts that are in no group.</summary>
	public bool NoGroup { get; }
}
