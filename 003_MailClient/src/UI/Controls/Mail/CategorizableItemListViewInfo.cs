using MailClient.Storage.Application;

namespace MailClient.UI.Controls.Mail;

/// <summary>
/// The rows of an item list with sub-items as they are shown, and the selection: either of the
/// whole list, or of one row (Item) with its selected sub-item. The part that reads the list is in
/// CategorizableItemListViewInfo.List.cs.
/// </summary>
public partial class CategorizableItemListViewInfo<T1, T2, T3>
	where T1 : StoredItem
	where T2 : StoredItem
{
	/// <summary>
	/// The row the info is about, or null for the whole list.
	/// </summary>
	public T1? Item { get; private set; }

	/// <summary>
	/// The selected sub-item of the row, or null.
	/// </summary>
	public T2? SelectedSubItem { get; set; }
}
