using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Controls.Mail;

/// <summary>
/// The mails a search found, shown in the right-hand column, and the one selected among them.
/// </summary>
public class CategorizableItemWithSubItemListViewInfoSearchResult : CategorizableItemWithSubItemListParent
{
	private readonly IReadOnlyList<MailItem> subItems;

	public CategorizableItemWithSubItemListViewInfoSearchResult(IEnumerable<MailItem> subItems, MailItem? selectedSubItem)
	{
		this.subItems = subItems.ToList();
		SelectedSubItem = selectedSubItem;
	}

	public MailItem? SelectedSubItem { get; set; }

	/// <summary>The selected mail; with firstWhenNone the first mail found when none is selected.</summary>
	public MailItem? GetSelectedSubItem(bool firstWhenNone) => SelectedSubItem ?? (firstWhenNone ? subItems.FirstOrDefault() : null);
}
