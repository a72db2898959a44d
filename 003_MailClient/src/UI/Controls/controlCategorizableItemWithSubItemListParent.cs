using MailClient.UI.Controls.Mail;

namespace MailClient.UI.Controls;

/// <summary>
/// The right-hand column of the columns layout: the mails of the item selected in the list.
/// </summary>
public class controlCategorizableItemWithSubItemListParent : System.Windows.Forms.Control
{
	/// <summary>The item whose mails are shown (a search result when the list is filtered).</summary>
	public CategorizableItemWithSubItemListParent? CurrentParent { get; set; }

	/// <summary>The mails shown, in the order they are shown.</summary>
	public CategorizableItemWithSubItemListViewInfo? CurrentDisplayedViewInfo { get; set; }

	/// <summary>Whether the column shows the result of a search rather than a folder.</summary>
	public bool IsFiltered { get; set; }
}
