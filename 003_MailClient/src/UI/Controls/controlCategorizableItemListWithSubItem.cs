using MailClient.Storage.Application.Mail;
using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Storage.Application;
using MailClient.Storage.Filter;
using MailClient.Storage.Mail;
using MailClient.Storage.Query;
using MailClient.UI.Controls.ControlMessageDetail;
using MailClient.UI.Controls.Mail;

namespace MailClient.UI.Controls;

/// <summary>
/// An item list whose rows can be expanded into sub-items (a conversation into its messages, a
/// mail of the flat list into itself): the actions on mails collect the sub-items of the selected
/// rows. It also shows the pop-up that confirms actions (with undo).
/// </summary>
public class controlCategorizableItemListWithSubItem<T1, T2> : controlCategorizableItemList<(T1 conversationItem, T2 mailItem)>, IControlWithSubItemView
	where T1 : StoredItem
	where T2 : StoredItem
{
	/// <summary>
	/// The name of the avatar column.
	/// </summary>
	public const string AvatarColumnName = "Avatar";

	/// <summary>
	/// How the list is laid out.
	/// </summary>
	public enum cviewMode
	{
		/// <summary>Rows in a grid (single line or multiline).</summary>
		vmGrid,
		/// <summary>Rows grouped by category with the sub-items in a separate column.</summary>
		vmColumns,
	}

	/// <summary>
	/// Which sub-items an action on a selected row takes.
	/// </summary>
	public enum ItemSelectionStrategy
	{
		/// <summary>All sub-items of the row.</summary>
		UseAllSubItems,
		/// <summary>The sub-items only for context menu actions; otherwise the selected sub-item.</summary>
		OnlyUseSubItemsForContextMenu,
		/// <summary>Only the selected sub-item.</summary>
		OnlyUseSelectedSubItem,
	}

	private readonly ControlAnimatedPopUp popUp;
	private ItemSelectionStrategy selectionStrategy = ItemSelectionStrategy.OnlyUseSubItemsForContextMenu;

	/// <summary>
	/// Column header menu items of the mail lists: the separator above the preview options, the
	/// avatar option, the preview lines option (items tagged with the number of lines) and the
	/// classification tabs options. The derived lists wire their handlers.
	/// </summary>
	protected readonly ToolStripSeparator previewSeparator = new ToolStripSeparator { Name = nameof(previewSeparator) };
	protected readonly ToolStripMenuItemEx avatarMenuItem = new ToolStripMenuItemEx(MailClient.Resources.UI_base.Avatar) { Name = nameof(avatarMenuItem) };
	protected readonly ToolStripMenuItemEx previewMenuItem = new ToolStripMenuItemEx(MailClient.Resources.UI_base.Preview) { Name = nameof(previewMenuItem) };
	protected readonly ToolStripMenuItemEx classificationsMenuItem = new ToolStripMenuItemEx("Tabs") { Name = nameof(classificationsMenuItem) };

	public controlCategorizableItemListWithSubItem()
	{
		popUp = new ControlAnimatedPopUp { Visible = false };
		Controls.Add(popUp);
		popUp.BringToFront();

		for (int lines = 0; lines <= 3; lines++)
			previewMenuItem.DropDownItems.Add(new ToolStripMenuItemEx(lines.ToString()) { Tag = lines });
		// The drop-down opens only when it has items; the derived list fills it on opening.
		classificationsMenuItem.DropDownItems.Add(string.Empty);
	}

	/// <summary>
	/// Adds the preview, avatar and classification items at the end of the column header menu.
	/// </summary>
	protected void AddColumnMenuItems(ContextMenuStrip menuColumns)
	{
		menuColumns.Items.AddRange(new ToolStripItem[] { previewSeparator, avatarMenuItem, previewMenuItem, classificationsMenuItem });
	}

	#region Pop-up

	public void RunAnimation(ControlAnimatedPopUp.AnimationSetup setup)
	{
		popUp.BringToFront();
		popUp.RunAnimation(setup);
	}

	public void RunAnimation(string text, bool showUndo = false)
	{
		popUp.BringToFront();
		popUp.RunAnimation(text, showUndo);
	}

	#endregion

	#region View state

	/// <summary>
	/// The layout of the list.
	/// </summary>
	[Browsable(false)]
	public cviewMode CurrentViewMode { get; set; } = cviewMode.vmGrid;

	/// <summary>
	/// True when the simplified (lite) product is running: actions take the first mail only.
	/// </summary>
	[Browsable(false)]
	public bool CurrentProductLiteMode { get; set; }

	/// <summary>
	/// The column of the columns layout that has the focus.
	/// </summary>
	[Browsable(false)]
	public ColumnPosition CurrentColumnPosition { get; set; } = ColumnPosition.Center;

	/// <summary>
	/// The folder or category whose items are shown in the columns layout.
	/// </summary>
	[Browsable(false)]
	public object? CurrentCategory => Folder;

	[Browsable(false)]
	public ItemSelectionStrategy currentConversationSelectionStrategy
	{
		get => selectionStrategy;
		set => selectionStrategy = value;
	}

	/// <summary>
	/// True once the shown mail has been peeked at (its body read for the preview).
	/// </summary>
	[Browsable(false)]
	public bool Peeked { get; set; }

	/// <summary>
	/// The message detail that shows the focused item.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public virtual ControlMessageDetail.ControlMessageDetail? BoundMessageDetail { get; set; }

	/// <summary>
	/// The sort field of the sorted column (the default sort when none is sorted).
	/// </summary>
	[Browsable(false)]
	public SortField CurrentSortField => GetCurrentSortFields().FirstOrDefault() ?? new SortField(string.Empty);

	/// <summary>
	/// The rows of the list shown now, with their selection.
	/// </summary>
	[Browsable(false)]
	public CategorizableItemListViewInfo<T1, T2, IControlWithSubItemView> CurrentDisplayedViewInfo => new CategorizableItemListViewInfo<T1, T2, IControlWithSubItemView>(this);

	/// <summary>
	/// The sub-items of the rows, by row.
	/// </summary>
	[Browsable(false)]
	public CategorizableItemWithSubItemListViewInfo CategorizableItemWithSubItemListViewInfo
		=> new CategorizableItemWithSubItemListViewInfo(
			DataGrid.DataSource is System.Collections.IEnumerable rows ? rows.Cast<object>() : Enumerable.Empty<object>(),
			DataGrid.FocusedItem is T1 row ? GetSubItems(row).Cast<object>() : Enumerable.Empty<object>());

	/// <summary>
	/// The context menu of the sub-item rows (the messages of an expanded conversation).
	/// </summary>
	public ContextMenuStrip? SubItemsContextMenuStrip
	{
		get => DataGrid.SubItemsContextMenuStrip;
		set => DataGrid.SubItemsContextMenuStrip = value;
	}

	/// <summary>
	/// The view info of the focused row's sub-items.
	/// </summary>
	[Browsable(false)]
	public CategorizableItemListViewInfo<T1, T2, IControlWithSubItemView>? CurrentSelectedItemChildViewInfo => DataGrid.FocusedItem is T1 item ? GetCategorizableItmeWithSubItemViewInfo(item) : null;

	/// <summary>
	/// The selected sub-item of the view info, or null.
	/// </summary>
	public T2? this[CategorizableItemListViewInfo<T1, T2, IControlWithSubItemView>? viewInfo] => viewInfo?.SelectedSubItem;

	/// <summary>
	/// The focused row with its selected sub-item (the sub-item is null when none is selected;
	/// for a list of mails the row and the sub-item are the same mail).
	/// </summary>
	[Browsable(false)]
	public override (T1 conversationItem, T2 mailItem) CurrentItem
	{
		get
		{
			T1? row = DataGrid.FocusedItem as T1;
			T2? sub = DataGrid.SelectedSubItem as T2 ?? row as T2;
			return (row!, sub!);
		}
	}

	/// <summary>
	/// The selected rows, each with its selected sub-item; setting it selects the rows.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public new IEnumerable<(T1 conversationItem, T2 mailItem)> SelectedItems
	{
		get => base.SelectedItems;
		set
		{
			DataGrid.SelectedItems = value.Select(v => (object)v.conversationItem).ToList();
		}
	}

	[Browsable(false)]
	public override IEnumerable<(T1 conversationItem, T2 mailItem)> SelectedItemsCore
		=> SelectedRows.Select(row => (row, (DataGrid.SubItemsExpandedItem == row ? DataGrid.SelectedSubItem as T2 : null) ?? (row as T2)!)).ToList();

	/// <summary>
	/// The selected rows.
	/// </summary>
	[Browsable(false)]
	protected IEnumerable<T1> SelectedRows => DataGrid.SelectedItems.OfType<T1>().ToList();

	/// <summary>
	/// The rows a context menu action applies to.
	/// </summary>
	[Browsable(false)]
	protected IEnumerable<T1> ActiveRows => ActiveItems.Select(i => i.conversationItem).Where(r => r != null).ToList();

	[Browsable(false)]
	public override IEnumerable<ICategorizableItem> ActiveCategoriesItems => ActiveItems.Select(i => (ICategorizableItem?)i.mailItem ?? i.conversationItem).Where(i => i != null).ToList();

	[Browsable(false)]
	public override IEnumerable<ICategorizableItem> SelectedCategoriesItems => SelectedItems.Select(i => (ICategorizableItem?)i.mailItem ?? i.conversationItem).Where(i => i != null).ToList();

	#endregion

	#region Sub-items

	/// <summary>
	/// The sub-items of a row, in the order of the list.
	/// </summary>
	protected IList<T2> GetSubItems(T1 item)
	{
		if (item is T2 self)
			return new List<T2> { self };
		return (behaviourHandler as MessageItemBehaviour<T1, T2>)?.NeedSubItemsDataSource(item) ?? new List<T2>();
	}

	/// <summary>
	/// The view info (selection of sub-items) of a row.
	/// </summary>
	public CategorizableItemListViewInfo<T1, T2, IControlWithSubItemView> GetCategorizableItmeWithSubItemViewInfo(T1 item)
	{
		var info = new CategorizableItemListViewInfo<T1, T2, IControlWithSubItemView>(this, item);
		info.SelectedSubItem = DataGrid.SubItemsExpandedItem == item ? DataGrid.SelectedSubItem as T2 : null;
		return info;
	}

	/// <summary>
	/// The sub-items of a row an action applies to, sorted by order; the selected sub-item, the
	/// sub-items for a context menu and the row's view info are given back. mainItemsOnly takes
	/// the last sub-item only; additionalCondition keeps the matching ones.
	/// </summary>
	public IEnumerable<T2> GetDisplayedSubItemViewInfo(T1 item, bool expand, out T2? selectedSubItem, out ICollection<T2> subItemsForContextMenu,
		out CategorizableItemListViewInfo<T1, T2, IControlWithSubItemView> viewInfo, SnapToViewInfoBasedOnDesiredSelectedSubItem snap, T2? desiredSelectedSubItem,
		SortOrder order, QueryCondition? filterCondition, bool selectAll, bool fromContextMenu, ItemSelectionStrategy strategy, bool mainItemsOnly, QueryCondition? additionalCondition)
	{
		viewInfo = GetCategorizableItmeWithSubItemViewInfo(item);
		IEnumerable<T2> subItems = GetSubItems(item);
		if (filterCondition != null)
			subItems = subItems.Where(filterCondition.Matches);
		if (additionalCondition != null)
			subItems = subItems.Where(additionalCondition.Matches);
		List<T2> list = subItems.ToList();
		if (order == SortOrder.Descending)
			list.Reverse();

		selectedSubItem = desiredSelectedSubItem != null && list.Contains(desiredSelectedSubItem) ? desiredSelectedSubItem : viewInfo.SelectedSubItem;
		viewInfo.SelectedSubItem = selectedSubItem;
		subItemsForContextMenu = list;

		if (mainItemsOnly)
			return list.Count == 0 ? list : new List<T2> { order == SortOrder.Descending ? list[0] : list[list.Count - 1] };
		bool useAll = selectAll || strategy == ItemSelectionStrategy.UseAllSubItems
			|| (strategy == ItemSelectionStrategy.OnlyUseSubItemsForContextMenu && (fromContextMenu || selectedSubItem == null));
		if (!useAll && selectedSubItem != null)
			return new List<T2> { selectedSubItem };
		return list;
	}

	/// <summary>
	/// The sub-items of the rows an action applies to (from a context menu: the active rows).
	/// applyConversationFilter keeps the sub-items that match the current filter,
	/// skipFilterCondition drops the matching ones, maxItemsPerConversation limits each row
	/// (-1: all), select makes the sub-items the selection.
	/// </summary>
	public IEnumerable<T2> GetActionableItems(bool fromContextMenu = false, bool shouldSkipCollectingSubItems = false, bool applyConversationFilter = true,
		bool expandConversationItems = false, QueryCondition? skipFilterCondition = null, int maxItemsPerConversation = -1, bool select = false)
	{
		List<T1> rows = (fromContextMenu ? ActiveRows : SelectedRows).ToList();
		var result = new List<T2>();
		foreach (T1 row in rows)
		{
			IEnumerable<T2> subItems = shouldSkipCollectingSubItems && row is T2 self ? new[] { self } : GetSubItems(row);
			if (applyConversationFilter && CurrentFilter != null)
				subItems = subItems.Where(CurrentFilter.Query.Matches);
			if (skipFilterCondition != null)
				subItems = subItems.Where(s => !skipFilterCondition.Matches(s));
			if (maxItemsPerConversation >= 0)
				subItems = subItems.Reverse().Take(maxItemsPerConversation).Reverse();
			result.AddRange(subItems);
		}
		if (select && !expandConversationItems)
		{
			DataGrid.SelectedItems = rows.Cast<object>().ToList();
		}
		return result;
	}

	/// <summary>
	/// Like GetActionableItems, but the last (newest) sub-item of each row only; with a condition,
	/// the last matching one.
	/// </summary>
	public IEnumerable<T2> GetActionableItemsLastOnly(bool fromContextMenu, bool applyConversationFilter, QueryCondition? condition = null)
	{
		foreach (T1 row in (fromContextMenu ? ActiveRows : SelectedRows).ToList())
		{
			IEnumerable<T2> subItems = GetSubItems(row);
			if (applyConversationFilter && CurrentFilter != null)
				subItems = subItems.Where(CurrentFilter.Query.Matches);
			if (condition != null)
				subItems = subItems.Where(condition.Matches);
			T2? last = subItems.LastOrDefault();
			if (last != null)
				yield return last;
		}
	}

	/// <summary>
	/// The selected sub-items of the expanded row (from a context menu: all sub-items of the active
	/// rows).
	/// </summary>
	public IEnumerable<T2> GetActionableSubItems(bool fromContextMenu)
	{
		if (!fromContextMenu && DataGrid.SelectedSubItem is T2 selected)
			return new[] { selected };
		return (fromContextMenu ? ActiveRows : SelectedRows).SelectMany(GetSubItems).ToList();
	}

	/// <summary>
	/// The rows that match the filter (all rows when the filter is null).
	/// </summary>
	public IEnumerable<T1> FilterCategorizableItems(IEnumerable<T1> items, MailClient.Storage.Filter.Filter? filter)
	{
		return filter == null ? items : items.Where(filter.Query.Matches);
	}

	#endregion

	#region Mail actions

	/// <summary>
	/// Marks the mails of the selected rows (or the context menu's rows) as read.
	/// </summary>
	public void MarkAsRead(bool fromContextMenu)
	{
		MarkAsRead(GetActionableItems(fromContextMenu).OfType<MailItem>());
	}

	public void MarkAsRead(IEnumerable<MailItem> mails)
	{
		foreach (IGrouping<Folder?, MailItem> group in mails.Where(m => m.IsUnread).GroupBy(m => m.Folder))
			group.Key?.MailItems.MarkAsRead(group.ToList());
	}

	public void MarkAsUnread(bool fromContextMenu)
	{
		MarkAsUnread(GetActionableItems(fromContextMenu).OfType<MailItem>());
	}

	public void MarkAsUnread(IEnumerable<MailItem> mails)
	{
		foreach (IGrouping<Folder?, MailItem> group in mails.Where(m => !m.IsUnread).GroupBy(m => m.Folder))
			group.Key?.MailItems.MarkAsUnread(group.ToList());
	}

	/// <summary>
	/// Flags the mails of the rows for follow-up (or clears the flag when all are flagged).
	/// </summary>
	public void FollowUp(bool fromContextMenu)
	{
		FollowUp(GetActionableItems(fromContextMenu).OfType<MailItem>().ToList(), null);
	}

	/// <summary>
	/// Flags the mails (clears the flag when all of them are flagged); flagged forces the state.
	/// </summary>
	public void FollowUp(IList<MailItem> mails, bool? flagged)
	{
		if (mails.Count == 0)
			return;
		bool flag = flagged ?? !mails.All(m => m.Flags.HasFlag(MailFlags.Flagged));
		foreach (MailItem mail in mails)
		{
			mail.Flags = flag ? mail.Flags | MailFlags.Flagged : mail.Flags & ~MailFlags.Flagged;
			mail.Save();
		}
	}

	/// <summary>
	/// Deletes a single mail (e.g. from a swipe on a sub-item row).
	/// </summary>
	public void Delete(MailItem mail)
	{
		UIUtils.DeleteItemsWithUndo(new[] { mail }, false, true, ParentForm);
	}

	public override void Delete(bool permanently, bool fromContextMenu, bool noConfirmation)
	{
		List<T2> items = GetActionableItems(fromContextMenu).ToList();
		if (items.Count == 0)
			return;
		UIUtils.DeleteItemsWithUndo(items, permanently, noConfirmation, ParentForm);
	}

	#endregion
}
