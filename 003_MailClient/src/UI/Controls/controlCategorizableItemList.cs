using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MailClient.Categories;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Storage.Application;
using MailClient.Storage.Filter;
using MailClient.Storage.Mail.Query;
using MailClient.Storage.Query;
using MailClient.Storage.Views;
using MailClient.UI.Categories;
using MailClient.UI.Controls.ToolStripMenuItems;
using MailClient.Utils;
using MailClient.UI.Controls.tplItems;

namespace MailClient.UI.Controls;

/// <summary>
/// The list of the items of a folder (contacts, tasks, events, mails) shown in a data grid: the
/// folder and its view, the selection, the filters of the filter menu, the categories of the
/// selected items and the export. The item kind specific parts (columns, cell texts, the view
/// itself) come from the BehaviourHandler.
/// </summary>
public class controlCategorizableItemList<T> : controlItemListGeneric<T>, MailClient.Storage.Views.IUIDispatcher, ICategoryGroupEditable
{
	/// <summary>
	/// The name of the categories column, shared by all item lists.
	/// </summary>
	public const string CATEGORY_COLUMN_NAME = "Categories";

	protected ControlDataGrid controlDataGrid;
	protected ControlWaiting controlWaiting1;
	protected ItemBehaviourBase behaviourHandler;
	protected ColumnDefaultConfigPair columnDefaultConfigPair;

	private Folder? folder;
	private Folder? folderColumns;
	private MailClient.Storage.Filter.Filter? currentFilter;
	private IDisposable? view;
	private CancellationTokenSource? viewCancellation;
	private bool editable;
	private ContextMenuStrip? filterContextMenuStrip;
	private QueryCondition? highlightQuery;

	public controlCategorizableItemList()
	{
		controlDataGrid = new ControlDataGrid { Name = nameof(controlDataGrid), Dock = DockStyle.Fill };
		controlWaiting1 = new ControlWaiting { Name = nameof(controlWaiting1), Visible = false, Anchor = AnchorStyles.None };
		Controls.Add(controlWaiting1);
		Controls.Add(controlDataGrid);
		controlDataGrid.FocusedIndexChanged += ControlDataGrid_FocusedIndexChanged;
		controlDataGrid.SelectedIndicesChanged += ControlDataGrid_SelectedIndicesChanged;
		controlDataGrid.DragOver += ControlDataGrid_DragOver;
		controlDataGrid.DragEnter += ControlDataGrid_DragOver;
		controlDataGrid.Resize += (s, e) => ResetMultiline();
		controlDataGrid.MouseUp += ControlDataGrid_MouseUp;
		CultureChanger.Instance.CultureChanged += CultureChanger_CultureChanged;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			CultureChanger.Instance.CultureChanged -= CultureChanger_CultureChanged;
			DisposeView();
			(behaviourHandler as IDisposable)?.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Data grid

	/// <summary>
	/// The grid that shows the items.
	/// </summary>
	[Browsable(false)]
	public override ControlDataGrid DataGrid => controlDataGrid;

	/// <summary>
	/// The item kind specific part of the list: columns, cell texts and the views of the items.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public ItemBehaviourBase BehaviourHandler
	{
		get => behaviourHandler;
		set
		{
			if (behaviourHandler == value)
				return;
			(behaviourHandler as IDisposable)?.Dispose();
			behaviourHandler = value;
			if (folder != null)
				CreateView();
		}
	}

	/// <summary>
	/// The pair of default column layouts (single line and multiline) of the list.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public ColumnDefaultConfigPair ColumnDefaultConfigPair
	{
		get => columnDefaultConfigPair;
		set
		{
			columnDefaultConfigPair = value;
			behaviourHandler?.ReloadSettings();
		}
	}

	/// <summary>
	/// The columns of the single line layout.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public ColumnConfig ColumnConfigSingleline { get; set; } = new ColumnConfig(ColumnConfigKind.Default, Array.Empty<ColumnItem>(), Array.Empty<string>(), Array.Empty<ColumnSortOrder>(), false);

	/// <summary>
	/// The columns of the multiline layout.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public ColumnConfig ColumnConfigMultiline { get; set; } = new ColumnConfig(ColumnConfigKind.Default, Array.Empty<ColumnItem>(), Array.Empty<string>(), Array.Empty<ColumnSortOrder>(), true);

	/// <summary>
	/// The columns of the layout in use (multiline when the grid shows multiline rows).
	/// </summary>
	[Browsable(false)]
	public ColumnConfig CurrentColumnConfig => controlDataGrid.MultiLine ? ColumnConfigMultiline : ColumnConfigSingleline;

	/// <summary>
	/// Same as CurrentColumnConfig; the name the item behaviours use.
	/// </summary>
	[Browsable(false)]
	public override ColumnConfig ColumnConfig => CurrentColumnConfig;

	/// <summary>
	/// True when the items can be edited in the grid (and added through the add-item row).
	/// </summary>
	[DefaultValue(false)]
	public bool Editable
	{
		get => editable;
		set
		{
			editable = value;
			controlDataGrid.EditableMode = value ? ControlDataGrid.EditableModeType.Default : ControlDataGrid.EditableModeType.ReadOnly;
		}
	}

	/// <summary>
	/// The text shown when the list is empty.
	/// </summary>
	[Localizable(true)]
	public string NoItemsText
	{
		get => controlDataGrid.NoItemsText;
		set => controlDataGrid.NoItemsText = value;
	}

	public ControlDataGrid.GridStyleFormat GridStyle
	{
		get => controlDataGrid.GridStyle;
		set => controlDataGrid.GridStyle = value;
	}

	public MailClient.Common.UI.FontStyleEx HighLightedFontStyle
	{
		get => controlDataGrid.HighlightedFontStyle;
		set => controlDataGrid.HighlightedFontStyle = value;
	}

	/// <summary>
	/// The words of the current search, highlighted in the cells.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public override QueryCondition? HighlightQuery
	{
		get => highlightQuery;
		set
		{
			highlightQuery = value;
			controlDataGrid.Invalidate();
		}
	}

	public bool FullRowSelect
	{
		get => controlDataGrid.FullRowSelect;
		set => controlDataGrid.FullRowSelect = value;
	}

	/// <summary>
	/// The row height (unscaled) of the single line layout the list was designed with; the grid
	/// measures its rows from its font.
	/// </summary>
	[DefaultValue(0)]
	public int GridRowHeight { get; set; }

	public bool AutomaticallyResizeColumnsToFit
	{
		get => controlDataGrid.AutomaticallyResizeColumnsToFit;
		set => controlDataGrid.AutomaticallyResizeColumnsToFit = value;
	}

	/// <summary>
	/// True when the grid handles the item shortcuts (Delete, Enter, ...) itself.
	/// </summary>
	[DefaultValue(true)]
	public bool HandleShortcuts { get; set; } = true;

	/// <summary>
	/// The column that is shown first (the name of a column).
	/// </summary>
	[DefaultValue(null)]
	public string? FirstColumn { get; set; }

	public ContextMenuStrip? FilterContextMenuStrip
	{
		get => filterContextMenuStrip;
		set
		{
			filterContextMenuStrip = value;
			controlDataGrid.FilterContextMenuStrip = value;
		}
	}

	public ContextMenuStrip? GroupHeaderContextMenuStrip
	{
		get => controlDataGrid.GroupHeaderContextMenuStrip;
		set => controlDataGrid.GroupHeaderContextMenuStrip = value;
	}

	public ContextMenuStrip? NoDataContextMenuStrip
	{
		get => controlDataGrid.NoDataContextMenuStrip;
		set => controlDataGrid.NoDataContextMenuStrip = value;
	}

	/// <summary>
	/// The menu shown by a right click on the column headers.
	/// </summary>
	public ContextMenuStrip? ColumnHeaderContextMenuStrip { get; set; }

	private void ControlDataGrid_MouseUp(object? sender, MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Right && ColumnHeaderContextMenuStrip != null && controlDataGrid.ShowColumnHeader && e.Y < controlDataGrid.ContentVerticalStart)
			ColumnHeaderContextMenuStrip.Show(controlDataGrid, e.Location);
	}

	/// <summary>
	/// Switches between the single line and the multiline (narrow) layout by the grid's width.
	/// </summary>
	public void ResetMultiline()
	{
		bool multiLine = controlDataGrid.Width < ScaleUtils.Scale(this, MultilineWidthThreshold);
		if (controlDataGrid.MultiLine != multiLine)
		{
			controlDataGrid.MultiLine = multiLine;
			behaviourHandler?.ReloadSettings();
		}
		controlDataGrid.Invalidate();
	}

	/// <summary>
	/// Below this width (unscaled) the items are shown in the multiline layout.
	/// </summary>
	protected virtual int MultilineWidthThreshold => 500;

	/// <summary>
	/// The default sort order of a column that the user sorts by for the first time.
	/// </summary>
	protected virtual SortOrder GetDefaultSortOrder(string columnName)
	{
		return SortOrder.Ascending;
	}

	/// <summary>
	/// Lets the user save the items (all, or the selected ones) as CSV or HTML.
	/// </summary>
	public void ExportWithGUI(ControlDataGrid.ExportFormat format, bool allItems)
	{
		using (var dialog = new SaveFileDialog())
		{
			dialog.Filter = format == ControlDataGrid.ExportFormat.CSV ? "CSV (*.csv)|*.csv" : "HTML (*.html)|*.html";
			dialog.FileName = (folder?.DisplayName ?? "Export") + (format == ControlDataGrid.ExportFormat.CSV ? ".csv" : ".html");
			if (dialog.ShowDialog(ParentForm) != DialogResult.OK)
				return;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				ExportToFile(dialog.FileName, format, !allItems);
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
			{
				MailClient.Common.UI.MessageBox.Show(ParentForm, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}

	/// <summary>
	/// Writes the rows of the grid (all, or the selected ones) with the texts of their cells to a
	/// CSV or an HTML file.
	/// </summary>
	private void ExportToFile(string path, ControlDataGrid.ExportFormat format, bool selectedOnly)
	{
		List<DataGridColumn> columns = controlDataGrid.Columns.Cast<DataGridColumn>().ToList();
		IEnumerable<object> rows = selectedOnly
			? controlDataGrid.SelectedItems
			: (controlDataGrid.DataSource?.Cast<object>() ?? Enumerable.Empty<object>());
		using (var writer = new StreamWriter(path, false, System.Text.Encoding.UTF8))
		{
			if (format == ControlDataGrid.ExportFormat.CSV)
			{
				writer.WriteLine(string.Join(",", columns.Select(c => CsvField(c.Text))));
				foreach (object row in rows)
					writer.WriteLine(string.Join(",", columns.Select(c => CsvField(controlDataGrid.GetCellText(c, row)))));
			}
			else
			{
				writer.WriteLine("<html><head><meta charset=\"utf-8\"></head><body><table border=\"1\">");
				writer.WriteLine("<tr>" + string.Concat(columns.Select(c => "<th>" + System.Net.WebUtility.HtmlEncode(c.Text) + "</th>")) + "</tr>");
				foreach (object row in rows)
					writer.WriteLine("<tr>" + string.Concat(columns.Select(c => "<td>" + System.Net.WebUtility.HtmlEncode(controlDataGrid.GetCellText(c, row)) + "</td>")) + "</tr>");
				writer.WriteLine("</table></body></html>");
			}
		}
	}

	private static string CsvField(string? text)
	{
		text ??= string.Empty;
		return text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + text.Replace("\"", "\"\"") + "\"" : text;
	}

	#endregion

	#region Folder and view

	/// <summary>
	/// The folder whose items are shown.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public override Folder? Folder
	{
		get => FolderNew;
		set => FolderNew = value;
	}

	/// <summary>
	/// The folder whose items are shown; subclasses extend the setter.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public override Folder? FolderNew
	{
		get => folder;
		set
		{
			if (folder == value)
				return;
			if (HasCurrentItem)
				FolderColumnsLastItem = CurrentItem;
			folder = value;
			currentFilter = null;
			ResetFilterContextChecked();
			CreateView();
			OnFolderChanged(new ViewProviderEventArgs { ViewProvider = value });
		}
	}

	/// <summary>
	/// The folder that keeps the per-folder state of the list (last active item, columns).
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public Folder? FolderColumns
	{
		get => folderColumns;
		set => folderColumns = value;
	}

	/// <summary>
	/// The item that was active when the folder was left last time.
	/// </summary>
	protected virtual T FolderColumnsLastItem
	{
		get => default!;
		set { }
	}

	/// <summary>
	/// True when the last active item of the folder should be scrolled into view.
	/// </summary>
	protected virtual bool FolderColumnsEnsureVisible
	{
		get => false;
		set { }
	}

	/// <summary>
	/// Raised after the shown folder changed.
	/// </summary>
	public event EventHandler<ViewProviderEventArgs>? FolderChanged;

	/// <summary>
	/// Raised when the selected items changed.
	/// </summary>
	public event EventHandler? SelectedItemsChanged;

	protected virtual void OnFolderChanged(ViewProviderEventArgs args)
	{
		behaviourHandler?.OnFolderChanged(this, args);
		FolderChanged?.Invoke(this, args);
	}

	/// <summary>
	/// The filter applied to the folder, or null.
	/// </summary>
	[Browsable(false)]
	public MailClient.Storage.Filter.Filter? CurrentFilter => currentFilter;

	/// <summary>
	/// Called before the view of the items is created.
	/// </summary>
	protected virtual void BeforeCreateView()
	{
	}

	/// <summary>
	/// Called after the view of the items was created (or its creation failed).
	/// </summary>
	protected virtual void AfterCreateView()
	{
	}

	/// <summary>
	/// Called when the items of the view changed.
	/// </summary>
	protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs<T> e)
	{
	}

	/// <summary>
	/// The provider of the items shown: the folder, or the folder filtered by the current filter.
	/// </summary>
	protected IViewProvider? CurrentViewProvider
	{
		get
		{
			if (folder == null)
				return null;
			return currentFilter == null ? folder : folder.CreateFilteredViewProvider(currentFilter.Query);
		}
	}

	/// <summary>
	/// Builds the view of the current folder (and filter) and shows it.
	/// </summary>
	protected void CreateView()
	{
		DisposeView();
		IViewProvider? provider = CurrentViewProvider;
		if (provider == null || behaviourHandler == null)
		{
			controlDataGrid.SetDataSource(null);
			return;
		}

		BeforeCreateView();
		viewCancellation = new CancellationTokenSource();
		controlWaiting1.Visible = true;
		object createdView;
		try
		{
			createdView = behaviourHandler.CreateItemsView(provider, this, viewCancellation.Token, GetCurrentSortFields());
			view = createdView as IDisposable;
			if (createdView is ICollectionView<T> collectionView)
				collectionView.CollectionChanged += View_CollectionChanged;
			controlDataGrid.SetDataSource(createdView as System.Collections.IList);
		}
		finally
		{
			controlWaiting1.Visible = false;
			AfterCreateView();
		}

		T last = FolderColumnsLastItem;
		if (last != null && createdView is System.Collections.IEnumerable rows && rows.Cast<object>().Contains(last))
		{
			controlDataGrid.FocusedItem = last;
			if (FolderColumnsEnsureVisible)
				controlDataGrid.EnsureVisible();
		}
	}

	private void DisposeView()
	{
		viewCancellation?.Cancel();
		viewCancellation?.Dispose();
		viewCancellation = null;
		if (view != null)
		{
			if (view is ICollectionView<T> collectionView)
				collectionView.CollectionChanged -= View_CollectionChanged;
			view.Dispose();
			view = null;
		}
	}

	private void View_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs<T> e)
	{
		OnCollectionChanged(e);
	}

	/// <summary>
	/// The sort fields of the sorted column (or the default sort of the behaviour).
	/// </summary>
	public SortField[] GetCurrentSortFields()
	{
		if (behaviourHandler == null)
			return Array.Empty<SortField>();
		string? column = controlDataGrid.SortColumn?.Name;
		SortField? field = column == null ? null : behaviourHandler.GetSortField(column);
		return field == null ? Array.Empty<SortField>() : new[] { field };
	}

	#endregion

	#region Selection

	/// <summary>
	/// The focused item (the one an action on a single item applies to); the default value when
	/// nothing is focused.
	/// </summary>
	[Browsable(false)]
	public virtual T CurrentItem => controlDataGrid.FocusedItem is T item ? item : default!;

	/// <summary>
	/// True when an item is focused.
	/// </summary>
	protected bool HasCurrentItem => !EqualityComparer<T>.Default.Equals(CurrentItem, default!);

	/// <summary>
	/// The selected items.
	/// </summary>
	[Browsable(false)]
	public IEnumerable<T> SelectedItems => SelectedItemsCore;

	/// <summary>
	/// The selected items as the list makes them up.
	/// </summary>
	[Browsable(false)]
	public virtual IEnumerable<T> SelectedItemsCore => controlDataGrid.SelectedItems.OfType<T>().ToList();

	/// <summary>
	/// The items a context menu action applies to: the selection when the focused item belongs to
	/// it, otherwise the focused item alone.
	/// </summary>
	[Browsable(false)]
	public IEnumerable<T> ActiveItems
	{
		get
		{
			if (IsFocusedItemSelected || !HasCurrentItem)
				return SelectedItems;
			return new[] { CurrentItem };
		}
	}

	/// <summary>
	/// True when the focused item is one of the selected items.
	/// </summary>
	[Browsable(false)]
	public bool IsFocusedItemSelected => controlDataGrid.IsFocusedItemSelected;

	[Browsable(false)]
	public bool IsAnyItemSelected => controlDataGrid.SelectedItemsCount > 0;

	[Browsable(false)]
	public int SelectedItemsCount => controlDataGrid.SelectedItemsCount;

	private void ControlDataGrid_FocusedIndexChanged(object? sender, DataGridFocusedIndexChangedEventArgs e)
	{
		if (HasCurrentItem)
			FolderColumnsLastItem = CurrentItem;
	}

	private void ControlDataGrid_SelectedIndicesChanged(object? sender, EventArgs e)
	{
		SelectedItemsChanged?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>
	/// Deletes the selected items (or, from a context menu opened outside the selection, the
	/// focused item).
	/// </summary>
	public virtual void Delete(bool permanently, bool fromContextMenu, bool noConfirmation)
	{
		List<StoredItem> items = (fromContextMenu ? ActiveItems : SelectedItems).OfType<StoredItem>().ToList();
		if (items.Count == 0)
			return;
		UIUtils.DeleteItemsWithUndo(items, permanently, noConfirmation, ParentForm);
	}

	#endregion

	#region Filters

	/// <summary>
	/// Shows only the items that match the filter.
	/// </summary>
	public void ChangeFilter(MailClient.Storage.Filter.Filter filter)
	{
		currentFilter = filter;
		CreateView();
		FilterChanged?.Invoke(this, filter);
	}

	/// <summary>
	/// Raised when the filter changed (null when it was dismissed).
	/// </summary>
	public event EventHandler<MailClient.Storage.Filter.Filter?>? FilterChanged;

	/// <summary>
	/// Shows all items of the folder again.
	/// </summary>
	public void DismissFilter()
	{
		ResetFilterContextChecked();
		if (currentFilter == null)
			return;
		currentFilter = null;
		CreateView();
		FilterChanged?.Invoke(this, null);
	}

	/// <summary>
	/// Unchecks every item of the filter menu.
	/// </summary>
	public void ResetFilterContextChecked()
	{
		if (filterContextMenuStrip == null)
			return;
		foreach (ToolStripMenuItem item in filterContextMenuStrip.Items.OfType<ToolStripMenuItem>())
		{
			if (item is ToolStripSelectCategory tagItem)
				tagItem.SelectedCategoryNames = new List<string>();
			item.Checked = false;
		}
	}

	/// <summary>
	/// Prepares the filter menu when it opens: the Tag item lists the categories used by the items
	/// of the folder (read through a view made by createView) and shows the ones filtered by.
	/// </summary>
	protected void OnMenuStripFilterContext_Opening<TItem>(ContextMenuStrip menu, ToolStripSelectCategory tagItem, Func<Folder, CancellationToken, ItemView<TItem>> createView) where TItem : StoredItem
	{
		if (folder == null)
		{
			tagItem.Enabled = false;
			return;
		}
		using (var cancellation = new CancellationTokenSource())
		using (ItemView<TItem> itemsView = createView(folder, cancellation.Token))
		{
			tagItem.Enabled = itemsView.Any(i => i.CategoryNames.Count > 0) || tagItem.Checked;
		}
		tagItem.RefreshSubmenu();
	}

	/// <summary>
	/// Applies the categories picked in the Tag item of the filter menu as the filter.
	/// </summary>
	protected void OnMenuItem_Filter_Tag_CategoriesChanged(ToolStripSelectCategory tagItem, EventArgs e)
	{
		List<string> names = tagItem.SelectedCategoryNames?.ToList() ?? new List<string>();
		if (names.Count == 0)
		{
			DismissFilter();
			return;
		}
		foreach (ToolStripMenuItem item in filterContextMenuStrip?.Items.OfType<ToolStripMenuItem>() ?? Enumerable.Empty<ToolStripMenuItem>())
		{
			if (item != tagItem)
				item.Checked = false;
		}
		tagItem.Checked = true;
		QueryCondition query = BooleanQuery.MatchAny(names.Select(n => (QueryCondition)new CategoryNameQuery(n)).ToArray());
		ChangeFilter(new MailClient.Storage.Filter.Filter(query, tagItem.GetToolStripMenuItemExText() + ": " + string.Join(", ", names)));
	}

	#endregion

	#region Categories

	[Browsable(false)]
	public virtual IEnumerable<ICategorizableItem> ActiveCategoriesItems => ActiveItems.OfType<ICategorizableItem>().ToList();

	[Browsable(false)]
	public virtual IEnumerable<ICategorizableItem> SelectedCategoriesItems => SelectedItems.OfType<ICategorizableItem>().ToList();

	public virtual void GroupCategorize(IEnumerable<ICategorizableItem> items, params CategoryItem[] categories)
	{
		CommonOperations.AddCategories(items.ToList(), categories);
	}

	public virtual void GroupUncategorize(IEnumerable<ICategorizableItem> items, params CategoryItem[] categories)
	{
		CommonOperations.RemoveCategories(items.ToList(), categories);
	}

	public virtual void GroupToggleCategory(IEnumerable<ICategorizableItem> items, CategoryItem category)
	{
		CommonOperations.ToggleCategory(items.ToList(), category);
	}

	/// <summary>
	/// Gives the item the categories; false when it has them already.
	/// </summary>
	protected virtual bool UpdateCategories(ICategorizableItem categorizableItem, ICollection<string> selectedCategories)
	{
		if (categorizableItem.CategoryNames.SetEquals(selectedCategories))
			return false;
		CommonOperations.SetCategories(new[] { categorizableItem }, selectedCategories);
		return true;
	}

	#endregion

	#region Drag and drop, culture

	private void ControlDataGrid_DragOver(object? sender, DragEventArgs e)
	{
		UpdateDragDropEffect(e);
	}

	/// <summary>
	/// Decides what dropping the dragged data on the list does; the base allows nothing.
	/// </summary>
	protected virtual void UpdateDragDropEffect(DragEventArgs e)
	{
		e.Effect = DragDropEffects.None;
	}

	private void CultureChanger_CultureChanged(object? sender, EventArgs e)
	{
		Application_CultureChanged(sender!, e);
	}

	/// <summary>
	/// Called when the user interface language changed; subclasses set their texts again.
	/// </summary>
	protected virtual void Application_CultureChanged(object sender, EventArgs e)
	{
		behaviourHandler?.ReloadSettings();
		controlDataGrid.Invalidate();
	}

	#endregion

	#region IUIDispatcher

	public void Dispatch(Delegate methodDelegate, params object[] parameters)
	{
		if (IsDisposed)
			return;
		if (!IsHandleCreated)
		{
			methodDelegate.DynamicInvoke(parameters);
			return;
		}
		BeginInvoke(methodDelegate, parameters);
	}

	public bool CheckAccess() => !InvokeRequired;

	#endregion
}
