using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Storage.Application.Contact;

namespace MailClient.UI.Controls.Folders;

/// <summary>
/// A placeholder node of the chat tree for a contact that is not in the account's contact list
/// yet (e.g. a chat opened with a stranger); the real node replaces it once the contact arrives.
/// </summary>
public class TempTreeNode : ChatUserTreeNode
{
	public TempTreeNode(Control owner, IIMAccount account, ContactItem contact)
		: base(owner, account, contact)
	{
	}
}
