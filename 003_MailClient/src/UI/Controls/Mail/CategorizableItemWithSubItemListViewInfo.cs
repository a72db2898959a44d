using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Conversation;

namespace MailClient.UI.Controls.Mail;

/// <summary>
/// The rows of a conversation list by category, and the mails shown for the selected row (the
/// right-hand column of the columns layout), in the order they are shown.
/// </summary>
public class CategorizableItemWithSubItemListViewInfo
{
	private readonly IReadOnlyList<object> rows;
	private readonly IReadOnlyList<object> subItems;

	public CategorizableItemWithSubItemListViewInfo(IEnumerable<object> rows, IEnumerable<object> subItems)
	{
		this.rows = rows.ToList();
		this.subItems = subItems.ToList();
	}

	/// <summary>
	/// The conversations of the category (a folder or a category name); all of them for null.
	/// </summary>
	public List<ConversationItem> GetItemsByCategory(object? category)
	{
		IEnumerable<ConversationItem> conversations = rows.OfType<ConversationItem>();
		switch (category)
		{
			case null:
				return conversations.ToList();
			case Folder folder:
				return conversations.Where(c => c.Folder == folder).ToList();
			case string categoryName:
				return conversations.Where(c => c.CategoryNames.Contains(categoryName)).ToList();
			default:
				return new List<ConversationItem>();
		}
	}

	/// <summary>
	/// The mails of the selected row, top to bottom.
	/// </summary>
	public List<MailItem> GetItemsInVisibilityOrder()
	{
		return subItems.OfType<MailItem>().ToList();
	}
}
