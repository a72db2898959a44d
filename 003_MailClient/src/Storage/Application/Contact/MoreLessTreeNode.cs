using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI.Controls.ControlTreeView;

namespace MailClient.Storage.Application.Contact;

/// <summary>
/// The node that shows more (or fewer) of a long list of chat contacts.
/// </summary>
public class MoreLessTreeNode : TreeNodeEx
{
	public MoreLessTreeNode(Control owner)
	{
		Owner = owner;
	}

	public Control Owner { get; }
}
