using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using MailClient.Collections;
using MailClient.Common.UI.Controls.ControlDataGrid.Columns.ModelTypes;
using MailClient.Common.UI.Controls.ControlDataGrid.Providers;

namespace MailClient.Common.UI.Controls.ControlDataGrid;

public partial class ControlDataGrid
{
	private enum LineKind
	{
		SelectHeader,
		AddItem,
		GroupHeader,
		Item,
		SubItem,
		LoadMore,
	}

	/// <summary>
	/// One horizontal band of the grid: an item row, a group header, a sub-item row or one of the
	/// grid's own rows.
	/// </summary>
	private sealed class VisualLine
	{
		public LineKind Kind;
		public int Row = -1;
		public DataGridGroup? Group;
		public int SubIndex = -1;
		public int Top;
		public int Height;
	}

	private IList? dataSource;
	private IBindingList? boundBindingList;
	private INotifyCollectionChanged? boundNotifyCollection;
	private EventInfo? boundCollectionChangedEvent;
	private Delegate? boundCollectionChangedHandler;

	private readonly List<object> rows = new List<object>();
	private readonly Dictionary<object, int> rowOfItem = new Dictionary<object, int>();
	private readonly List<DataGridGroup> groups = new List<DataGridGroup>();
	private readonly Dictionary<object, DataGridGroup> groupOfItem = new Dictionary<object, DataGridGroup>();
	private readonly HashSet<object> collapsedGroupKeys = new HashSet<object>();
	private readonly List<VisualLine> lines = new List<VisualLine>();
	private readonly Dictionary<int, VisualLine> lineOfRow = new Dictionary<int, VisualLine>();
	private int contentHeight;
	private DataGridColumn? groupColumn;

	/// <summary>
	/// The bound list, or null.
	/// </summary>
	[Browsable(false)]
	public IList? DataSource => dataSource;

	/// <summary>
	/// Number of rows (items) in the grid.
	/// </summary>
	[Browsable(false)]
	public int ItemsCount => rows.Count;

	/// <summary>
	/// Number of rows (items) in the grid.
	/// </summary>
	[Browsable(false)]
	public int RowCount => rows.Count;

	public void SetDataSource(IList? source)
	{
		SetDataSource(source, null);
	}

	/// <summary>
	/// Binds the grid to the list and focuses the given item, when it is in the list. The grid
	/// follows the list's changes when it raises ListChanged or CollectionChanged.
	/// </summary>
	public void SetDataSource(IList? source, object? focusedItem)
	{
		CancelEditingOrAddingARow();
		DetachDataSource();
		dataSource = source;
		AttachDataSource();
		subItemsExpandedItem = null;
		subItems = null;
		RebuildRowsNow(resetScroll: true);
		if (focusedItem != null)
			FocusedItem = focusedItem;
		Invalidate();
	}

	public void SetDataSource<T>(IBindableList<T>? source)
	{
		SetDataSource(source, null);
	}

	public void SetDataSource<T>(IBindableList<T>? source, object? focusedItem)
	{
		// A bindable list is a list (IBindingList) as well.
		SetDataSource((IList?)source, focusedItem);
	}

	private void AttachDataSource()
	{
		if (dataSource is IBindingList bindingList)
		{
			boundBindingList = bindingList;
			bindingList.ListChanged += DataSource_ListChanged;
		}
		else if (dataSource is INotifyCollectionChanged notify)
		{
			boundNotifyCollection = notify;
			notify.CollectionChanged += DataSource_CollectionChanged;
		}
		else if (dataSource != null)
		{
			// Lists of the application raise a typed CollectionChanged event of their own.
			var eventInfo = dataSource.GetType().GetEvent("CollectionChanged");
			var method = typeof(ControlDataGrid).GetMethod(nameof(DataSource_Changed), BindingFlags.NonPublic | BindingFlags.Instance);
			if (eventInfo?.EventHandlerType != null && method != null)
			{
				var handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, method, false);
				if (handler != null)
				{
					eventInfo.AddEventHandler(dataSource, handler);
					boundCollectionChangedEvent = eventInfo;
					boundCollectionChangedHandler = handler;
				}
			}
		}
	}

	private void DetachDataSource()
	{
		if (boundBindingList != null)
		{
			boundBindingList.ListChanged -= DataSource_ListChanged;
			boundBindingList = null;
		}
		if (boundNotifyCollection != null)
		{
			boundNotifyCollection.CollectionChanged -= DataSource_CollectionChanged;
			boundNotifyCollection = null;
		}
		if (boundCollectionChangedEvent != null && boundCollectionChangedHandler != null && dataSource != null)
		{
			boundCollectionChangedEvent.RemoveEventHandler(dataSource, boundCollectionChangedHandler);
		}
		boundCollectionChangedEvent = null;
		boundCollectionChangedHandler = null;
	}

	private void DataSource_ListChanged(object? sender, ListChangedEventArgs e)
	{
		if (e.ListChangedType == ListChangedType.ItemChanged && !IsSortedOrGrouped && e.NewIndex >= 0 && dataSource != null && e.NewIndex < dataSource.Count)
		{
			// A changed property of one row only needs that row drawn again.
			OnDataChanged(dataSource[e.NewIndex]);
			return;
		}
		OnDataChanged(null);
	}

	private void DataSource_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
	{
		OnDataChanged(null);
	}

	private void DataSource_Changed(object? sender, EventArgs e)
	{
		OnDataChanged(null);
	}

	private void OnDataChanged(object? changedItem)
	{
		if (IsDisposed)
			return;
		if (InvokeRequired)
		{
			SafeBeginInvoke(() => OnDataChanged(changedItem));
			return;
		}
		if (changedItem != null && rowOfItem.TryGetValue(changedItem, out int row))
		{
			InvalidateWithCheck(row);
			return;
		}
		bool atBottom = showVScroll && vScroll.Value >= MaxScrollValue(vScroll) - 1;
		int oldCount = rows.Count;
		RequestRebuild();
		if (ScrollDownWithNewItems && atBottom && rows.Count > oldCount)
			ScrollTo(contentHeight);
	}

	private bool IsSortedOrGrouped => (useSorting && sortColumn != null) || groups.Count > 0;

	#region Rows and groups

	private void RebuildRows()
	{
		RebuildRowsNow(resetScroll: false);
	}

	/// <summary>
	/// Reads the data source again and builds the rows (sorted), the groups and the lines drawn;
	/// keeps the focus and the selection on the items that are still there.
	/// </summary>
	private void RebuildRowsNow(bool resetScroll)
	{
		rebuildPending = false;
		layoutPending = false;

		object? oldFocused = focusedItem;
		int oldFocusedRow = focusedRow;

		var items = new List<object>();
		if (dataSource != null)
		{
			foreach (var item in dataSource)
			{
				if (item != null)
					items.Add(item);
			}
		}

		if (useSorting && sortColumn != null)
		{
			var column = sortColumn;
			var keys = items.Select(item => GetSortValue(item, column)).ToList();
			var order = Enumerable.Range(0, items.Count).ToList();
			int direction = sortOrder == SortOrder.Descending ? -1 : 1;
			// List.Sort is not stable; the index breaks ties so equal rows keep their order.
			order.Sort((a, b) =>
			{
				int result = CompareSortValues(keys[a], keys[b]) * direction;
				return result != 0 ? result : a.CompareTo(b);
			});
			items = order.Select(i => items[i]).ToList();
		}

		BuildGroups(items);

		rows.Clear();
		rowOfItem.Clear();
		groupOfItem.Clear();
		if (groups.Count > 0)
		{
			foreach (var group in groups)
			{
				foreach (var item in group.Items)
				{
					if (!rowOfItem.ContainsKey(item))
					{
						rowOfItem[item] = rows.Count;
						rows.Add(item);
					}
					groupOfItem[item] = group;
				}
			}
		}
		else
		{
			foreach (var item in items)
			{
				if (!rowOfItem.ContainsKey(item))
				{
					rowOfItem[item] = rows.Count;
					rows.Add(item);
				}
			}
		}

		// Selection and focus stay on the items that are still listed.
		bool selectionChanged = selection.RemoveWhere(item => !rowOfItem.ContainsKey(item)) > 0;
		if (subItemsExpandedItem != null && !rowOfItem.ContainsKey(subItemsExpandedItem))
		{
			subItemsExpandedItem = null;
			subItems = null;
		}

		BuildLines();
		PerformGridLayout();
		if (resetScroll)
		{
			ScrollTo(0);
			hScroll.Value = 0;
		}

		if (oldFocused != null && !rowOfItem.ContainsKey(oldFocused))
		{
			// The focused row went away: the row that took its place gets the focus.
			focusedItem = null;
			focusedRow = -1;
			if (rows.Count > 0 && oldFocusedRow >= 0 && !resetScroll)
			{
				int row = Math.Min(oldFocusedRow, rows.Count - 1);
				focusedItem = rows[row];
				focusedRow = row;
				selectionChanged |= selection.Add(rows[row]);
			}
			OnFocusedIndexChanged();
		}
		else
		{
			focusedRow = oldFocused != null ? rowOfItem[oldFocused] : -1;
		}
		if (selectionChanged)
			OnSelectionChanged();

		if (hoveredRow >= rows.Count)
			hoveredRow = -1;
		letterLookup.Reset();
		RefreshAccessibility();
		RowsRebuilt?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>
	/// Raised after the rows were read again from the data source (a new source, or its changes).
	/// </summary>
	public event EventHandler? RowsRebuilt;

	/// <summary>
	/// The bound items in the order of the rows.
	/// </summary>
	[Browsable(false)]
	public IReadOnlyList<object> RowItems => rows;

	private void BuildGroups(List<object> items)
	{
		var oldGroups = groups.ToList();
		groups.Clear();
		groupColumn = null;
		if (!useGroups || items.Count == 0)
			return;

		Func<object, object?> getValue;
		List<GroupInterval>? intervals = null;
		DataGridColumn? column = null;
		if (handleGroupsAutomatically && !string.IsNullOrEmpty(groupBinding))
		{
			getValue = item => NormalizeGroupValue(PropertyPathAccessor.GetValue(item, groupBinding));
		}
		else if (sortColumn != null && sortColumn.UseGroups)
		{
			column = sortColumn;
			intervals = column.GetCurrentGroupIntervals();
			if (intervals != null && intervals.Count == 0)
				intervals = null;
			getValue = item => column.SortFieldCallback != null ? GetSortValue(item, column) : NormalizeGroupValue(GetBoundValue(item, column));
		}
		else
		{
			return;
		}

		groupColumn = column;
		var byKey = new Dictionary<object, DataGridGroup>();
		foreach (var item in items)
		{
			var value = getValue(item);
			DataGridGroup? group;
			if (intervals != null)
			{
				int index = intervals.FindIndex(interval => interval.Contains(value));
				if (index < 0)
					index = intervals.Count - 1;
				if (!byKey.TryGetValue(index, out group))
				{
					group = new DataGridGroup(intervals[index].UpperBoundary, intervals[index], index);
					byKey[index] = group;
					groups.Add(group);
				}
			}
			else
			{
				object key = value ?? DBNull.Value;
				if (!byKey.TryGetValue(key, out group))
				{
					group = new DataGridGroup(value, null, -1);
					byKey[key] = group;
					groups.Add(group);
				}
			}
			group.Items.Add(item);
		}

		if (intervals != null)
		{
			groups.Sort((a, b) => a.IntervalIndex.CompareTo(b.IntervalIndex) * (sortOrder == SortOrder.Descending ? -1 : 1));
		}
		else if (sortGroups)
		{
			var sorted = groups.OrderBy(g => g.MembershipValue, Comparer<object?>.Create(CompareSortValues)).ToList();
			if (sortOrder == SortOrder.Descending && column != null)
				sorted.Reverse();
			groups.Clear();
			groups.AddRange(sorted);
		}

		foreach (var group in groups)
		{
			group.Collapsed = collapsedGroupKeys.Contains(group.Key);
			group.Text = GetGroupTitle(group, column);
		}

		// Collapsed groups that no longer exist are forgotten.
		collapsedGroupKeys.IntersectWith(groups.Select(g => g.Key));
		GC.KeepAlive(oldGroups);
	}

	private static object? NormalizeGroupValue(object? value)
	{
		// Lists (categories) group by their joined text; equal lists are different objects.
		if (value is IEnumerable enumerable && value is not string)
			return string.Join(", ", enumerable.Cast<object?>().Select(v => Convert.ToString(v, CultureInfo.CurrentCulture)));
		return value;
	}

	private string GetGroupTitle(DataGridGroup group, DataGridColumn? column)
	{
		string text;
		if (group.Interval != null && column?.GroupTextType != DataGridGroupTextType.Custom)
		{
			text = group.Interval.Text;
		}
		else if (column != null && group.Count > 0)
		{
			text = GetCellText(column, group[0]);
			if (column.GroupTextType == DataGridGroupTextType.ForwardSlashSplit)
			{
				int slash = text.LastIndexOf('/');
				if (slash >= 0 && slash < text.Length - 1)
					text = text.Substring(slash + 1);
			}
		}
		else
		{
			text = Convert.ToString(group.MembershipValue, CultureInfo.CurrentCulture) ?? string.Empty;
		}

		if (string.IsNullOrEmpty(text))
			text = DataGridTexts.Empty;

		var e = new DataGridNeedGroupTitleEventArgs(column, group, text);
		NeedGroupTitle?.Invoke(this, e);
		return e.Text ?? string.Empty;
	}

	private void BuildLines()
	{
		lines.Clear();
		lineOfRow.Clear();
		int top = 0;

		void Add(VisualLine line)
		{
			line.Top = top;
			top += line.Height;
			lines.Add(line);
			if (line.Kind == LineKind.Item)
				lineOfRow[line.Row] = line;
		}

		int itemHeight = CurrentRowHeight;
		int singleHeight = SingleLineRowHeight();

		if (inSelectMode && (multiLine ? showSelectHeaderMultiLine : showSelectHeaderSingleLine))
			Add(new VisualLine { Kind = LineKind.SelectHeader, Height = singleHeight });
		if (showAddItemRow)
			Add(new VisualLine { Kind = LineKind.AddItem, Height = multiLine || UseMultilineStyleAddItemRowInSingleLine ? Math.Max(singleHeight, Scale(MultilineLineHeight) + Scale(2 * multilineVerticalMargin)) : singleHeight });

		void AddItem(int row)
		{
			Add(new VisualLine { Kind = LineKind.Item, Row = row, Height = itemHeight });
			if (subItems != null && subItemsExpandedItem != null && Equals(rows[row], subItemsExpandedItem))
			{
				for (int i = 0; i < subItems.Count; i++)
					Add(new VisualLine { Kind = LineKind.SubItem, Row = row, SubIndex = i, Height = singleHeight });
			}
		}

		if (groups.Count > 0)
		{
			int headerHeight = GroupHeaderHeight;
			foreach (var group in groups)
			{
				Add(new VisualLine { Kind = LineKind.GroupHeader, Group = group, Height = headerHeight });
				if (group.Collapsed)
					continue;
				foreach (var item in group.Items)
				{
					if (groupOfItem.TryGetValue(item, out var itemGroup) && itemGroup == group)
						AddItem(rowOfItem[item]);
				}
			}
		}
		else
		{
			for (int row = 0; row < rows.Count; row++)
				AddItem(row);
		}

		if (loadMoreMode != LoadMoreType.None)
			Add(new VisualLine { Kind = LineKind.LoadMore, Height = singleHeight });

		contentHeight = top;
	}

	private int GroupHeaderHeight => Font.Height + Scale(groupHeaderSpacing.Vertical) + 1;

	/// <summary>
	/// The group of the row, or null when the grid is not grouped.
	/// </summary>
	public DataGridGroup? GetGroupForRowIndex(int rowIndex)
	{
		if (rowIndex < 0 || rowIndex >= rows.Count)
			return null;
		return groupOfItem.TryGetValue(rows[rowIndex], out var group) ? group : null;
	}

	/// <summary>
	/// The group the item is listed in, or null.
	/// </summary>
	public DataGridGroup? GetItemGroup(object item)
	{
		return item != null && groupOfItem.TryGetValue(item, out var group) ? group : null;
	}

	/// <summary>
	/// The index, in the sort column's intervals, of the interval the value falls into, or -1.
	/// </summary>
	public int FindGroupInterval(object? value, Comparison<object?> comparison)
	{
		var intervals = sortColumn?.GetCurrentGroupIntervals();
		if (intervals == null)
			return -1;
		return intervals.FindIndex(interval => interval.Contains(value, comparison));
	}

	public void ExpandAll()
	{
		collapsedGroupKeys.Clear();
		foreach (var group in groups)
			group.Collapsed = false;
		BuildLinesAndLayout();
	}

	public void CollapseAll()
	{
		foreach (var group in groups)
		{
			group.Collapsed = true;
			collapsedGroupKeys.Add(group.Key);
		}
		BuildLinesAndLayout();
	}

	private void SetGroupCollapsed(DataGridGroup group, bool collapsed)
	{
		group.Collapsed = collapsed;
		if (collapsed)
			collapsedGroupKeys.Add(group.Key);
		else
			collapsedGroupKeys.Remove(group.Key);
		BuildLinesAndLayout();
	}

	private void BuildLinesAndLayout()
	{
		if (updateCount > 0)
		{
			rebuildPending = true;
			return;
		}
		BuildLines();
		PerformGridLayout();
		Invalidate();
	}

	/// <summary>
	/// Selects the rows of the selected group headers. The grid keeps group headers out of the
	/// selection, so a header click has already selected its rows; the result tells whether the
	/// selection holds whole groups chosen by their headers.
	/// </summary>
	public bool SelectRowsOfSelectedGroupHeaders()
	{
		if (selectedGroup == null)
			return false;
		if (!groups.Contains(selectedGroup))
		{
			selectedGroup = null;
			return false;
		}
		SetSelection(selectedGroup.Items.ToList());
		return true;
	}

	#endregion

	#region Values

	/// <summary>
	/// The value of the column's binding in the row object (the object itself without binding).
	/// </summary>
	internal object? GetBoundValue(object? item, DataGridColumn column)
	{
		if (item == null)
			return null;
		string? binding = column.Binding;
		if (string.IsNullOrEmpty(binding))
			return column.UseCustomBinding || column.MasterDetailBinding == null ? null : item;
		return PropertyPathAccessor.GetValue(item, binding);
	}

	/// <summary>
	/// The text the grid shows in the cell of the column for the row object.
	/// </summary>
	public string GetCellText(DataGridColumn column, object? boundObject)
	{
		return GetCellText(column, boundObject, -1);
	}

	private string GetCellText(DataGridColumn column, object? boundObject, int rowIndex)
	{
		string text;
		if (column.MasterDetailBinding is { } masterDetail)
		{
			text = GetMasterDetailText(column, masterDetail, boundObject);
		}
		else if (column.CheckBoxBinding != null || column.ImageBinding != null && column.DisplayMode is not (DataGridColumn.DisplayModeType.ImageAndText or DataGridColumn.DisplayModeType.ImageAndBindingValue))
		{
			text = string.Empty;
		}
		else
		{
			text = FormatValue(column, GetBoundValue(boundObject, column));
		}

		if (CellNeedText != null && boundObject != null)
		{
			var e = new DataGridCellNeedValueEventArgs(rowIndex, column, boundObject, text);
			CellNeedText(this, e);
			text = e.Value switch
			{
				null => string.Empty,
				string s => s,
				var other => FormatValue(column, other),
			};
		}
		return text;
	}

	private string GetMasterDetailText(DataGridColumn column, MasterDetailBinding masterDetail, object? boundObject)
	{
		if (boundObject == null)
			return string.Empty;
		if (!string.IsNullOrEmpty(masterDetail.DisplayMember) && PropertyPathAccessor.HasPath(boundObject, masterDetail.DisplayMember))
			return FormatValue(column, PropertyPathAccessor.GetValue(boundObject, masterDetail.DisplayMember));
		var value = GetBoundValue(boundObject, column);
		if (!string.IsNullOrEmpty(masterDetail.DisplayMember) && PropertyPathAccessor.HasPath(value, masterDetail.DisplayMember))
			return FormatValue(column, PropertyPathAccessor.GetValue(value, masterDetail.DisplayMember));
		if (lastMasterDetailSource.TryGetValue(column, out var detailRows))
		{
			// The row of the last drop-down list whose value is the cell's value gives the text.
			foreach (var detail in detailRows)
			{
				var detailValue = string.IsNullOrEmpty(masterDetail.ValueMember) ? detail : PropertyPathAccessor.GetValue(detail, masterDetail.ValueMember);
				if (Equals(detailValue, value))
					return FormatValue(column, PropertyPathAccessor.GetValue(detail, masterDetail.DisplayMember));
			}
		}
		return FormatValue(column, value);
	}

	private readonly Dictionary<DataGridColumn, IList> lastMasterDetailSource = new Dictionary<DataGridColumn, IList>();

	private string FormatValue(DataGridColumn column, object? value)
	{
		switch (value)
		{
			case null:
				return string.Empty;
			case string s:
				return s;
			case DateTime dateTime:
				return GetDateTimeCellText(column, dateTime);
			case DateTimeOffset offset:
				return GetDateTimeCellText(column, offset.LocalDateTime);
			case bool:
			case System.Drawing.Image:
				return string.Empty;
			case IFormattable formattable:
				return formattable.ToString(null, CultureInfo.CurrentCulture);
			case IEnumerable enumerable:
				return string.Join(", ", enumerable.Cast<object?>().Select(v => Convert.ToString(v, CultureInfo.CurrentCulture)));
			default:
				return value.ToString() ?? string.Empty;
		}
	}

	/// <summary>
	/// The date as the column shows it: in local time, in the column's
	/// <see cref="DataGridColumn.DateTimeFormat"/>, or as the time alone for today and the date
	/// and time otherwise; no text for DateTime.MinValue.
	/// </summary>
	public string GetDateTimeCellText(DataGridColumn column, DateTime value)
	{
		if (value == DateTime.MinValue || value == DateTime.MaxValue)
			return string.Empty;
		if (value.Kind == DateTimeKind.Utc)
			value = value.ToLocalTime();
		if (!string.IsNullOrEmpty(column?.DateTimeFormat))
			return value.ToString(column!.DateTimeFormat, CultureInfo.CurrentCulture);
		return value.Date == DateTime.Today ? value.ToString("t", CultureInfo.CurrentCulture) : value.ToString("g", CultureInfo.CurrentCulture);
	}

	private object? GetSortValue(object item, DataGridColumn column)
	{
		object? value = string.IsNullOrEmpty(column.Binding) ? GetCellText(column, item) : GetBoundValue(item, column);
		if (column.SortFieldCallback != null && value is IComparable comparable)
			return column.SortFieldCallback(comparable);
		if (value is IEnumerable enumerable && value is not string)
			return NormalizeGroupValue(enumerable);
		return value;
	}

	private static int CompareSortValues(object? a, object? b)
	{
		if (ReferenceEquals(a, b))
			return 0;
		if (a == null)
			return -1;
		if (b == null)
			return 1;
		if (a is string sa && b is string sb)
			return string.Compare(sa, sb, StringComparison.CurrentCultureIgnoreCase);
		if (a.GetType() == b.GetType() && a is IComparable comparable)
			return comparable.CompareTo(b);
		try
		{
			return GroupInterval.CompareValues(a, b);
		}
		catch (Exception ex) when (ex is InvalidCastException or FormatException or OverflowException)
		{
			return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
		}
	}

	#endregion
}
