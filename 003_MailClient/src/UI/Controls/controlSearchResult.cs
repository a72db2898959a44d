using System.Windows.Forms;
using MailClient.UI.Controls.Mail;

namespace MailClient.UI.Controls;

/// <summary>
/// The results of a search over the mails: the conversations found, in a list.
/// </summary>
public class controlSearchResult : System.Windows.Forms.Control
{
	public controlSearchResult()
	{
		controlCategorizableItemWithSubItemListSearch = new controlConversationsNonGenericParent { Dock = DockStyle.Fill };
		Controls.Add(controlCategorizableItemWithSubItemListSearch);
	}

	/// <summary>The list of the conversations found.</summary>
	public controlConversationsNonGenericParent controlCategorizableItemWithSubItemListSearch { get; }
}
