using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI.Controls.ControlTreeView;

namespace MailClient.Storage.Application.Contact;

/// <summary>
/// A contact (user or channel) of a chat account.
/// </summary>
public class ChatUserTreeNode : ChatTreeNode
{
	public ChatUserTreeNode(Control owner, IIMAccount account, ContactItem contact)
		: base(owner, account, ChatSpecialFolderType.ContactFolder)
	{
		Contact = contact;
		Text = contact.Caption;
	}

	public ContactItem Contact { get; }

	public override void ResetAppearance()
	{
		Text = Contact.Caption;
	}
}
