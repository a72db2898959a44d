using MailClient.Storage.Application;

namespace MailClient.UI.Controls.Mail;

public partial class CategorizableItemListViewInfo<T1, T2, T3>
{
	private readonly controlCategorizableItemListWithSubItem<T1, T2> owner;

	public CategorizableItemListViewInfo(controlCategorizableItemListWithSubItem<T1, T2> owner, T1? item = null)
	{
		this.owner = owner;
		Item = item;
	}

	/// <summary>
	/// The selected rows. When the context menu was opened on a row outside the selection, that
	/// row is given back as singleSelectedItemForContextMenu (otherwise null).
	/// </summary>
	public List<T1> GetSelectedItems(out ICollection<T1>? singleSelectedItemForContextMenu)
	{
		List<T1> selected = owner.DataGrid.SelectedItems.OfType<T1>().ToList();
		singleSelectedItemForContextMenu = owner.DataGrid.FocusedItem is T1 focused && !selected.Contains(focused)
			? new List<T1> { focused }
			: null;
		return selected;
	}

	/// <summary>
	/// The rows in the order they are shown: from the top, or from the bottom.
	/// </summary>
	public IReadOnlyList<T1> GetItemsInVisibilityOrder(TraversalType traversal)
	{
		List<T1> rows = owner.DataGrid.DataSource is System.Collections.IEnumerable source
			? source.OfType<T1>().ToList()
			: new List<T1>();
		if (traversal == TraversalType.Bottom)
			rows.Reverse();
		return rows;
	}
}
