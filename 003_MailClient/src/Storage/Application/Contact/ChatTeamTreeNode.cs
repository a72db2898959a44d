using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI.Controls.ControlTreeView;

namespace MailClient.Storage.Application.Contact;

/// <summary>
/// A team (a group of channels) of a chat account.
/// </summary>
public class ChatTeamTreeNode : ChatTreeNode
{
	public ChatTeamTreeNode(Control owner, IIMAccount account, ContactItem team)
		: base(owner, account, ChatSpecialFolderType.Team)
	{
		Contact = team;
	}

	/// <summary>The contact that stands for the team.</summary>
	public ContactItem Contact { get; }
}
