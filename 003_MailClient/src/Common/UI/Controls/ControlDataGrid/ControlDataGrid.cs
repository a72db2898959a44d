using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlItemsView;
using MailClient.UI.Forms;

namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// The list control of the main window and the dialogs: rows of bound objects shown in columns
/// (or, in the multi-line view, as several lines per row), sorted, grouped under collapsible
/// headers, with single and multiple selection, keyboard and mouse handling, type-ahead search,
/// in-place editing and the events through which its owner supplies texts, images, colours and
/// drawing. Drawn with GDI+.
/// </summary>
public partial class ControlDataGrid : UserControl, IItemsView
{
	public enum ExportFormat
	{
		CSV,
		HTML,
	}

	/// <summary>
	/// Look of the grid: which lines are drawn between rows and columns.
	/// </summary>
	public enum GridStyleFormat
	{
		/// <summary>No lines.</summary>
		None,
		/// <summary>Lines between the rows.</summary>
		Default,
		Standard,
		Modern,
		Headings,
		Horizontal,
		ListStyle,
		/// <summary>Lines between the rows and between the columns.</summary>
		ClassicWithLines,
		Details,
		IW,
		TableStyle,
		/// <summary>Lines between the rows (the simple list of the task view).</summary>
		IW_Grid_Style_Simple_List,
		/// <summary>No lines; every other row is drawn on the odd row colour.</summary>
		DifferentDataBackground,
	}

	/// <summary>
	/// Whether and how cells can be edited in place.
	/// </summary>
	public enum EditableModeType
	{
		/// <summary>Nothing can be edited.</summary>
		None,
		No,
		ReadOnly,
		DisableAll,
		/// <summary>A click on the focused cell, Enter or F2 starts editing.</summary>
		Default,
		SingleClick,
		OneClick,
		FromInside,
		AllCells,
		ByInsert,
		ImmediateOnChange,
		/// <summary>A double click, Enter or F2 starts editing.</summary>
		DoubleClick,
	}

	/// <summary>
	/// When a cell shows its full text as a tool tip.
	/// </summary>
	public enum ToolTipMode
	{
		/// <summary>Only tool tips given by the CellNeedToolTip event.</summary>
		None,
		/// <summary>The full text when the cell cuts it off.</summary>
		Truncated,
		WhenTruncated,
		Ellipsis,
		EllipsisWithDetail,
		CharacterTrimmed,
		CellHasFullContent,
		ShowOnPath,
		/// <summary>Only tool tips given by the CellNeedToolTip event.</summary>
		Custom,
	}

	/// <summary>
	/// Who started an operation of the grid.
	/// </summary>
	public enum DataGridOperation
	{
		UserUIAction,
		Programmatic,
	}

	/// <summary>
	/// The row at the end of the list that loads further items.
	/// </summary>
	public enum LoadMoreType
	{
		/// <summary>No such row.</summary>
		None,
		/// <summary>A "load more" row that raises LoadMoreItemsClick when clicked.</summary>
		All,
		/// <summary>A "loading" row while items are being fetched.</summary>
		WaitForClick,
	}

	public enum RowSwipeDirection
	{
		Left,
		Right,
	}

	/// <summary>
	/// Arguments of <see cref="LoadMoreItemsClick"/>.
	/// </summary>
	public class LoadMoreAction : EventArgs
	{
	}

	private int updateCount;
	private bool rebuildPending;
	private bool layoutPending;
	private bool useGroups;
	private bool multiLine;
	private bool showColumnHeader = true;
	private bool showAddItemRow;
	private bool showGroupItemsCount;
	private bool sortGroups = true;
	private bool handleGroupsAutomatically;
	private string? groupBinding;
	private DataGridColumn? sortColumn;
	private SortOrder sortOrder = SortOrder.Ascending;
	private bool useSorting;
	private GridStyleFormat gridStyle = GridStyleFormat.Default;
	private EditableModeType editableMode = EditableModeType.Default;
	private bool automaticallyResizeColumnsToFit;
	private ScrollBars scrollBars = ScrollBars.Both;
	private int multilineLineHeight;
	private int multilineVerticalMargin = 3;
	private Padding groupHeaderSpacing = new Padding(4, 6, 4, 2);
	private string noItemsText = DataGridTexts.NoItems;
	private string addNewItemText = DataGridTexts.AddNewItem;
	private LoadMoreType loadMoreMode;
	private bool inSelectMode;
	private int selectColumnWidth = 24;
	private object? subItemsExpandedItem;
	private IList? subItems;

	private Color gridColor = SystemColors.ControlLight;
	private Color headerBackColor = SystemColors.Control;
	private Color headerForeColor = SystemColors.ControlText;
	private Color focusedItemBackColor = SystemColors.Highlight;
	private Color focusedItemForeColor = SystemColors.HighlightText;
	private Color selectedInactiveItemBackColor = SystemColors.ControlLight;
	private Color selectedInactiveItemForeColor = SystemColors.ControlText;
	private Color hoveredItemBackColor = Color.Empty;
	private Color oddItemBackColor = Color.Empty;
	private Color groupHeaderForeColor = SystemColors.HotTrack;
	private Color highLightColor = Color.Yellow;

	public ControlDataGrid()
	{
		SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
		SetStyle(ControlStyles.ContainerControl, false);
		BackColor = SystemColors.Window;
		ForeColor = SystemColors.WindowText;
		Columns = new DataGridColumnCollection(this);
		SubItemsColumns = new DataGridColumnCollection(this);
		SelectedRows = new SelectedRowCollection(this);
		TabStop = true;
		InitializeScrollBars();
		InitializeInput();
	}

	#region Events

	public event EventHandler<DataGridCellClickedEventArgs>? CellClicked;

	public event EventHandler<DataGridCellClickedEventArgs>? CellDoubleClicked;

	/// <summary>
	/// Asks for the text of a cell; the value holds the text the grid would show.
	/// </summary>
	public event EventHandler<DataGridCellNeedValueEventArgs>? CellNeedText;

	/// <summary>
	/// Asks for the image of a cell of an image column; the value holds the image the grid would
	/// show.
	/// </summary>
	public event EventHandler<DataGridCellNeedValueEventArgs>? CellNeedImage;

	public event EventHandler<DataGridCellNeedColorEventArgs>? CellNeedForegroundColor;

	public event EventHandler<DataGridCellNeedFontEventArgs>? CellNeedFont;

	public event EventHandler<DataGridNeedToolTipEventArgs>? CellNeedToolTip;

	/// <summary>
	/// Asks for the edit mode of a cell before editing starts.
	/// </summary>
	public event EventHandler<DataGridCellNeedEditModeEventArgs>? CellNeedEditMode;

	/// <summary>
	/// Asks for the width the content of a cell needs in the multi-line view.
	/// </summary>
	public event EventHandler<DataGridMasterDetailComboOwnerDrawNeedWidthEventArgs>? CellNeedWidth;

	/// <summary>
	/// Raised before a cell is drawn; a handler that draws it sets Handled.
	/// </summary>
	public event EventHandler<DrawDataGridCellEventArgs>? DrawCell;

	public event EventHandler<DrawDataGridColumnHeaderEventArgs>? DrawColumnHeader;

	public event EventHandler<DataGridColumnHeaderClickedEventArgs>? ColumnHeaderClicked;

	public event EventHandler<DataGridColumnNeedHighlightWordEventArgs>? ColumnNeedHighlightWord;

	public event EventHandler<DataGridFocusedIndexChangedEventArgs>? FocusedIndexChanged;

	public event EventHandler<EventArgs>? SelectedIndicesChanged;

	public event EventHandler<DataGridHoveredRowChangedEventArgs>? HoveredRowChanged;

	public event EventHandler<DataGridCellColumnCancelEventArgs>? BeforeSortChanging;

	public event EventHandler<DataGridSortChangedEventArgs>? SortChanged;

	public event EventHandler<DataGridCellColumnCancelEventArgs>? BeforeColumnReordering;

	public event EventHandler<DataGridNeedGroupTitleEventArgs>? NeedGroupTitle;

	public event EventHandler<DataGridNeedMasterDetailDataSourceEventArgs>? NeedMasterDetailDataSource;

	/// <summary>
	/// Asks for the rows shown under the expanded row (<see cref="SubItemsExpandedItem"/>).
	/// </summary>
	public event EventHandler<DataGridNeedSubItemsDataSourceEventArgs>? NeedSubItemsDataSource;

	/// <summary>
	/// Raised before the multi-line view lays out its rows, so the owner sets the columns'
	/// <see cref="DataGridColumn.MultiLineContentPosition"/>.
	/// </summary>
	public event EventHandler<DataGridRefreshMultilineContentPositionsEventArgs>? RefreshMultilineContentPosition;

	/// <summary>
	/// Raised for every key the grid handles as a command key, before the grid does; a handler that
	/// handles it sets Handled.
	/// </summary>
	public event EventHandler<KeyEventArgs>? ProcessCommandKeys;

	public event EventHandler? MultilineChanged;

	public event EventHandler? SelectModeChanged;

	/// <summary>
	/// The user started dragging the selected rows; the handler starts the drag and drop.
	/// </summary>
	public event EventHandler<DataGridItemDragEventArgs>? ItemDrag;

	/// <summary>
	/// Raised after the grid has painted, with the same graphics, for drawing on top of it.
	/// </summary>
	public event EventHandler<PaintEventArgs>? AfterPaint;

	public event EventHandler<LoadMoreAction>? LoadMoreItemsClick;

	public event EventHandler<DataGridRowSwipeEventArgs>? RowSwipeStart;

	public event EventHandler<DataGridRowSwipeActionEventArgs>? RowSwipeActionPerformed;

	public event EventHandler<DataGridLoadingValueForEditEventArgs>? LoadingValueForEdit;

	public event EventHandler<DataGridValueChangingEventArgs>? ValueChanging;

	/// <summary>
	/// Raised before an edited value is written to the row object; a handler that stores it itself
	/// sets Handled.
	/// </summary>
	public event EventHandler<DataGridSavingEditedValueEventArgs>? SavingEditedValue;

	public event EventHandler<DataGridValueChangedEventArgs>? ValueChanged;

	/// <summary>
	/// Raised when writing an edited value to the row object failed.
	/// </summary>
	public event EventHandler<DataGridSetPropertyErrorHandlerEventArgs>? SetPropertyError;

	/// <summary>
	/// Asks for a new object for the add-item row.
	/// </summary>
	public event EventHandler<DataGridNeedItemToAddEventArgs>? NeedItemToAdd;

	/// <summary>
	/// Raised when the new object of the add-item row was edited and is to be stored.
	/// </summary>
	public event EventHandler<DataGridAddingNewItemEventArgs>? AddingNewItem;

	/// <summary>
	/// Asks for the text screen readers get for a row.
	/// </summary>
	public event EventHandler<DataGridCellNeedValueEventArgs>? NeedAccessibilityItemText;

	/// <summary>
	/// Asks for the text screen readers get for a cell.
	/// </summary>
	public event EventHandler<DataGridCellNeedValueEventArgs>? NeedAccessibilityColumnValue;

	#endregion

	#region Columns and data

	public DataGridColumnCollection Columns { get; }

	/// <summary>
	/// Columns of the rows shown under the expanded row; empty uses <see cref="Columns"/>.
	/// </summary>
	public DataGridColumnCollection SubItemsColumns { get; }

	/// <summary>
	/// The row object expanded to show its sub-items (filled by
	/// <see cref="NeedSubItemsDataSource"/>), or null.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public object? SubItemsExpandedItem
	{
		get => subItemsExpandedItem;
		set
		{
			if (Equals(subItemsExpandedItem, value))
				return;
			subItemsExpandedItem = value;
			subItems = null;
			selectedSubItem = null;
			if (value != null)
			{
				var e = new DataGridNeedSubItemsDataSourceEventArgs(value);
				NeedSubItemsDataSource?.Invoke(this, e);
				subItems = e.DataSource;
			}
			RequestRebuild();
		}
	}

	private object? selectedSubItem;

	/// <summary>
	/// The sub-item (of the expanded row) the user clicked last, or null when a row itself was
	/// clicked or the row was collapsed.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public object? SelectedSubItem => selectedSubItem;

	/// <summary>
	/// The row index of <see cref="SubItemsExpandedItem"/>, or -1.
	/// </summary>
	[Browsable(false)]
	public int SubItemsExpandedItemRow => subItemsExpandedItem == null ? -1 : GetRowOfItem(subItemsExpandedItem);

	/// <summary>
	/// Boolean property of the sub-item objects that draws them in the highlighted font.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public string? SubItemsBindingFontSelectionProperty { get; set; }

	#endregion

	#region Appearance

	[DefaultValue(GridStyleFormat.Default)]
	public GridStyleFormat GridStyle
	{
		get => gridStyle;
		set
		{
			gridStyle = value;
			Invalidate();
		}
	}

	[DefaultValue(true)]
	public bool ShowColumnHeader
	{
		get => showColumnHeader;
		set
		{
			showColumnHeader = value;
			RequestLayout();
		}
	}

	/// <summary>
	/// Shows a row above the items that adds a new item (see <see cref="NeedItemToAdd"/>).
	/// </summary>
	[DefaultValue(false)]
	public bool ShowAddItemRow
	{
		get => showAddItemRow;
		set
		{
			showAddItemRow = value;
			RequestRebuild();
		}
	}

	/// <summary>
	/// Caption of the add-item row.
	/// </summary>
	public string AddNewItemText
	{
		get => addNewItemText;
		set
		{
			addNewItemText = value ?? string.Empty;
			Invalidate();
		}
	}

	/// <summary>
	/// In the multi-line view the add-item row edits this column; in the single-line view the first
	/// editable column.
	/// </summary>
	[DefaultValue(null)]
	public string? AddItemRowSaveBindingInMultilineMode { get; set; }

	/// <summary>
	/// The add-item row keeps the multi-line look (one full-width edit line) in the single-line
	/// view.
	/// </summary>
	[DefaultValue(false)]
	public bool UseMultilineStyleAddItemRowInSingleLine { get; set; }

	/// <summary>
	/// Text shown in the middle of an empty grid.
	/// </summary>
	public string NoItemsText
	{
		get => noItemsText;
		set
		{
			noItemsText = value ?? string.Empty;
			Invalidate();
		}
	}

	[DefaultValue(false)]
	public bool ShowGroupItemsCount
	{
		get => showGroupItemsCount;
		set
		{
			showGroupItemsCount = value;
			Invalidate();
		}
	}

	/// <summary>
	/// Space around the caption of a group header, unscaled.
	/// </summary>
	public Padding GroupHeaderSpacing
	{
		get => groupHeaderSpacing;
		set
		{
			groupHeaderSpacing = value;
			RequestRebuild();
		}
	}

	[DefaultValue(true)]
	public bool ShowFocusRectangle { get; set; } = true;

	/// <summary>
	/// Every other row is drawn on <see cref="OddItemBackColor"/>.
	/// </summary>
	[DefaultValue(true)]
	public bool UseOddItemBackColor { get; set; } = true;

	/// <summary>
	/// The selection is not drawn while the grid has no focus.
	/// </summary>
	[DefaultValue(false)]
	public bool HideSelection { get; set; }

	/// <summary>
	/// The grid is drawn as focused even while it has no focus (when another control, such as a
	/// text box above a suggestion list, keeps the keyboard).
	/// </summary>
	[DefaultValue(false)]
	public bool FakeFocused
	{
		get => fakeFocused;
		set
		{
			fakeFocused = value;
			Invalidate();
		}
	}

	private bool fakeFocused;

	[DefaultValue(true)]
	public bool AllowRoundedCorners { get; set; } = true;

	[DefaultValue(true)]
	public bool UseRoundCorners { get; set; } = true;

	/// <summary>
	/// Which scroll bars the grid may show.
	/// </summary>
	[DefaultValue(ScrollBars.Both)]
	public ScrollBars ScrollBars
	{
		get => scrollBars;
		set
		{
			scrollBars = value;
			RequestLayout();
		}
	}

	/// <summary>
	/// The columns are stretched or shrunk to the grid's width (fixed-width columns keep theirs),
	/// so there is no horizontal scrolling.
	/// </summary>
	[DefaultValue(false)]
	public bool AutomaticallyResizeColumnsToFit
	{
		get => automaticallyResizeColumnsToFit;
		set
		{
			automaticallyResizeColumnsToFit = value;
			RequestLayout();
		}
	}

	[DefaultValue(ToolTipMode.None)]
	public ToolTipMode ContentTooltipMode { get; set; } = ToolTipMode.None;

	/// <summary>
	/// Draws the rows whose boolean <see cref="BindingFontSelectionProperty"/> is true in
	/// <see cref="HighlightedFontStyle"/>.
	/// </summary>
	[DefaultValue(false)]
	public bool UseBindingFontSelection { get; set; }

	[DefaultValue(null)]
	public string? BindingFontSelectionProperty { get; set; }

	public FontStyleEx HighlightedFontStyle { get; set; } = FontStyleEx.Bold;

	/// <summary>
	/// Draws the text of a row in the colour held by its <see cref="BindingFontColorSelectionProperty"/>.
	/// </summary>
	[DefaultValue(false)]
	public bool UseBindingFontColorSelection
	{
		get => useBindingFontColorSelection;
		set
		{
			useBindingFontColorSelection = value;
			Invalidate();
		}
	}

	private bool useBindingFontColorSelection;

	[DefaultValue(null)]
	public string? BindingFontColorSelectionProperty { get; set; }

	public Color GridColor
	{
		get => gridColor;
		set
		{
			gridColor = value;
			Invalidate();
		}
	}

	public Color HeaderBackColor
	{
		get => headerBackColor;
		set
		{
			headerBackColor = value;
			Invalidate();
		}
	}

	public Color HeaderForeColor
	{
		get => headerForeColor;
		set
		{
			headerForeColor = value;
			Invalidate();
		}
	}

	/// <summary>
	/// Background of the selected rows while the grid has the focus.
	/// </summary>
	public Color FocusedItemBackColor
	{
		get => focusedItemBackColor;
		set
		{
			focusedItemBackColor = value;
			Invalidate();
		}
	}

	public Color FocusedItemForeColor
	{
		get => focusedItemForeColor;
		set
		{
			focusedItemForeColor = value;
			Invalidate();
		}
	}

	/// <summary>
	/// Background of the selected rows while the grid has no focus.
	/// </summary>
	public Color SelectedInactiveItemBackColor
	{
		get => selectedInactiveItemBackColor;
		set
		{
			selectedInactiveItemBackColor = value;
			Invalidate();
		}
	}

	public Color SelectedInactiveItemForeColor
	{
		get => selectedInactiveItemForeColor;
		set
		{
			selectedInactiveItemForeColor = value;
			Invalidate();
		}
	}

	/// <summary>
	/// Background of the row under the mouse; Color.Empty draws no hover.
	/// </summary>
	public Color HoveredItemBackColor
	{
		get => hoveredItemBackColor;
		set
		{
			hoveredItemBackColor = value;
			Invalidate();
		}
	}

	/// <summary>
	/// Background of every other row; Color.Empty uses a slightly darker background.
	/// </summary>
	public Color OddItemBackColor
	{
		get => oddItemBackColor;
		set
		{
			oddItemBackColor = value;
			Invalidate();
		}
	}

	public Color GroupHeaderForeColor
	{
		get => groupHeaderForeColor;
		set
		{
			groupHeaderForeColor = value;
			Invalidate();
		}
	}

	/// <summary>
	/// Background of the words found by a search, drawn in the cells.
	/// </summary>
	public Color HighLightColor
	{
		get => highLightColor;
		set
		{
			highLightColor = value;
			Invalidate();
		}
	}

	/// <summary>
	/// Context menu shown for a click on a group header.
	/// </summary>
	[DefaultValue(null)]
	public ContextMenuStrip? GroupHeaderContextMenuStrip { get; set; }

	/// <summary>
	/// Context menu shown for a click on the column header.
	/// </summary>
	[DefaultValue(null)]
	public ContextMenuStrip? FilterContextMenuStrip { get; set; }

	/// <summary>
	/// Context menu shown for a click where there is no row.
	/// </summary>
	[DefaultValue(null)]
	public ContextMenuStrip? NoDataContextMenuStrip { get; set; }

	/// <summary>
	/// Context menu shown for a click on a sub-item row.
	/// </summary>
	[DefaultValue(null)]
	public ContextMenuStrip? SubItemsContextMenuStrip { get; set; }

	/// <summary>
	/// The grid offers its rows to screen readers as accessible children.
	/// </summary>
	[DefaultValue(false)]
	public bool UseVirtualModeForAccessibility { get; set; }

	#endregion

	#region Multi-line view

	/// <summary>
	/// Shows each row as several lines, with the columns' content placed by their
	/// <see cref="DataGridColumn.MultiLineContentPosition"/>, instead of side by side.
	/// </summary>
	[DefaultValue(false)]
	public bool MultiLine
	{
		get => multiLine;
		set
		{
			if (multiLine == value)
				return;
			multiLine = value;
			RequestRebuild();
			MultilineChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Height of one line of the multi-line view, unscaled; 0 uses the font's height.
	/// </summary>
	[DefaultValue(0)]
	public int MultilineLineHeight
	{
		get => multilineLineHeight > 0 ? multilineLineHeight : Unscale(Font.Height);
		set
		{
			multilineLineHeight = value;
			RequestRebuild();
		}
	}

	/// <summary>
	/// Space above and below the lines of a multi-line row, unscaled.
	/// </summary>
	[DefaultValue(3)]
	public int MultilineVerticalMargin
	{
		get => multilineVerticalMargin;
		set
		{
			multilineVerticalMargin = value;
			RequestRebuild();
		}
	}

	/// <summary>
	/// Height of an item row, unscaled.
	/// </summary>
	[Browsable(false)]
	public int CurrentRowHeightUnscaled => multiLine ? MultilineRowHeightUnscaled() : Unscale(SingleLineRowHeight());

	/// <summary>
	/// Height of an item row on screen.
	/// </summary>
	[Browsable(false)]
	public int CurrentRowHeight => multiLine ? Scale(MultilineRowHeightUnscaled()) : SingleLineRowHeight();

	/// <summary>
	/// The top of the first row on screen, below the column header.
	/// </summary>
	[Browsable(false)]
	public int ContentVerticalStart => HeaderHeight;

	#endregion

	#region Grouping and sorting

	/// <summary>
	/// Groups the rows: by <see cref="GroupBinding"/> when the groups are handled automatically,
	/// else by the sort column when it allows grouping.
	/// </summary>
	[DefaultValue(false)]
	public bool UseGroups
	{
		get => useGroups;
		set
		{
			if (useGroups == value)
				return;
			useGroups = value;
			RequestRebuild();
		}
	}

	/// <summary>
	/// Groups by the value of <see cref="GroupBinding"/> rather than by the sort column.
	/// </summary>
	[DefaultValue(false)]
	public bool HandleGroupsAutomatically
	{
		get => handleGroupsAutomatically;
		set
		{
			handleGroupsAutomatically = value;
			RequestRebuild();
		}
	}

	/// <summary>
	/// Property path of the value the rows are grouped by when groups are handled automatically.
	/// </summary>
	[DefaultValue(null)]
	public string? GroupBinding
	{
		get => groupBinding;
		set
		{
			groupBinding = value;
			RequestRebuild();
		}
	}

	/// <summary>
	/// Groups without intervals are ordered by their value; false keeps the order in which they
	/// first occur.
	/// </summary>
	[DefaultValue(true)]
	public bool SortGroups
	{
		get => sortGroups;
		set
		{
			sortGroups = value;
			RequestRebuild();
		}
	}

	/// <summary>
	/// A click on a group header selects the rows of the group.
	/// </summary>
	[DefaultValue(true)]
	public bool AllowGroupHeaderSelection { get; set; } = true;

	/// <summary>
	/// The column the rows are sorted and grouped by.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public DataGridColumn? SortColumn
	{
		get => sortColumn;
		set
		{
			if (sortColumn == value)
				return;
			sortColumn = value;
			RequestRebuild();
		}
	}

	/// <summary>
	/// Index of <see cref="SortColumn"/> in <see cref="Columns"/>, or -1.
	/// </summary>
	[Browsable(false)]
	public int SortColumnIndex => sortColumn == null ? -1 : Columns.IndexOf(sortColumn);

	[DefaultValue(SortOrder.Ascending)]
	public SortOrder SortOrder
	{
		get => sortOrder;
		set
		{
			if (sortOrder == value)
				return;
			sortOrder = value;
			RequestRebuild();
		}
	}

	/// <summary>
	/// The grid sorts the rows by the sort column and a click on a column header changes it;
	/// without it the rows keep the order of the data source.
	/// </summary>
	[DefaultValue(false)]
	public bool UseSorting
	{
		get => useSorting;
		set
		{
			useSorting = value;
			RequestRebuild();
		}
	}

	/// <summary>
	/// Keeps the last rows in view when rows are added at the end.
	/// </summary>
	[DefaultValue(true)]
	public bool ScrollDownWithNewItems { get; set; } = true;

	#endregion

	#region Selection mode and editing

	/// <summary>
	/// Whether and how cells can be edited in place.
	/// </summary>
	[DefaultValue(EditableModeType.Default)]
	public EditableModeType EditableMode
	{
		get => editableMode;
		set
		{
			editableMode = value;
			if (!IsEditingAllowed)
				CancelEditingOrAddingARow();
		}
	}

	/// <summary>
	/// A click selects the whole row (rather than only the clicked cell's row focus).
	/// </summary>
	[DefaultValue(false)]
	public bool FullRowSelect { get; set; }

	[DefaultValue(true)]
	public bool MultiSelect { get; set; } = true;

	/// <summary>
	/// The row under the mouse is shown and used as the selected one (for pop-up lists).
	/// </summary>
	[DefaultValue(false)]
	public bool HoverSelection { get; set; }

	/// <summary>
	/// The grid shows a check box column for choosing rows with single clicks.
	/// </summary>
	[Browsable(false)]
	public bool InSelectMode => inSelectMode;

	/// <summary>
	/// Width of the check box column of the select mode, unscaled.
	/// </summary>
	[DefaultValue(24)]
	public int SelectColumnWidth
	{
		get => selectColumnWidth;
		set
		{
			selectColumnWidth = value;
			if (inSelectMode)
				RequestLayout();
		}
	}

	/// <summary>
	/// In select mode, the single-line view shows a row with a check box that selects all rows.
	/// </summary>
	[DefaultValue(false)]
	public bool ShowSelectFilterHeaderRowInSingleLineView
	{
		get => showSelectHeaderSingleLine;
		set
		{
			showSelectHeaderSingleLine = value;
			RequestRebuild();
		}
	}

	private bool showSelectHeaderSingleLine;

	/// <summary>
	/// In select mode, the multi-line view shows a row with a check box that selects all rows.
	/// </summary>
	[DefaultValue(false)]
	public bool ShowSelectFilterHeaderRowInMultiLineView
	{
		get => showSelectHeaderMultiLine;
		set
		{
			showSelectHeaderMultiLine = value;
			RequestRebuild();
		}
	}

	private bool showSelectHeaderMultiLine;

	/// <summary>
	/// The row at the end of the list that loads further items.
	/// </summary>
	[DefaultValue(LoadMoreType.None)]
	public LoadMoreType LoadMoreMode
	{
		get => loadMoreMode;
		set
		{
			if (loadMoreMode == value)
				return;
			loadMoreMode = value;
			RequestRebuild();
		}
	}

	/// <summary>
	/// Shows the check box column with which rows are chosen by single clicks.
	/// </summary>
	public void EnterSelectMode()
	{
		if (inSelectMode)
			return;
		inSelectMode = true;
		RequestRebuild();
		SelectModeChanged?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>
	/// Leaves the select mode; a cancel by the user keeps only the focused row selected.
	/// </summary>
	public void CancelSelectMode(DataGridOperation operation)
	{
		if (!inSelectMode)
			return;
		inSelectMode = false;
		if (operation == DataGridOperation.UserUIAction)
		{
			var focused = FocusedItem;
			SetSelection(focused != null ? new[] { focused } : Array.Empty<object>());
		}
		RequestRebuild();
		SelectModeChanged?.Invoke(this, EventArgs.Empty);
	}

	#endregion

	#region Updates

	/// <summary>
	/// Stops laying out and drawing until the matching <see cref="EndUpdate"/>.
	/// </summary>
	public void BeginUpdate()
	{
		updateCount++;
	}

	public void EndUpdate()
	{
		if (updateCount > 0)
			updateCount--;
		if (updateCount == 0)
		{
			if (rebuildPending)
				RebuildRows();
			else if (layoutPending)
				PerformGridLayout();
			Invalidate();
		}
	}

	/// <summary>
	/// Rebuilds the rows and groups of the grid (after items changed the values they are grouped
	/// by).
	/// </summary>
	public void RefreshGroupMemberships()
	{
		RequestRebuild();
	}

	/// <summary>
	/// Re-reads the captions that depend on the language.
	/// </summary>
	public void OnCultureChanged()
	{
		RequestRebuild();
	}

	/// <summary>
	/// Runs the action on the grid's thread, later, when the grid still exists.
	/// </summary>
	public void SafeBeginInvoke(Action action)
	{
		if (IsDisposed || Disposing)
			return;
		if (!IsHandleCreated)
		{
			action();
			return;
		}
		try
		{
			BeginInvoke((MethodInvoker)(() =>
			{
				if (!IsDisposed)
					action();
			}));
		}
		catch (InvalidOperationException)
		{
			// The handle went away between the check and the call.
		}
	}

	/// <summary>
	/// Invalidates the row when it exists.
	/// </summary>
	public void InvalidateWithCheck(int rowIndex)
	{
		if (rowIndex >= 0 && rowIndex < rows.Count)
			Invalidate(GetRowBoundaries(rowIndex));
	}

	internal void RequestRebuild()
	{
		if (updateCount > 0)
		{
			rebuildPending = true;
			return;
		}
		RebuildRows();
		Invalidate();
	}

	internal void RequestLayout()
	{
		if (updateCount > 0)
		{
			layoutPending = true;
			return;
		}
		PerformGridLayout();
		Invalidate();
	}

	/// <summary>
	/// A column's binding or display changed: the grouping by it changes with it, otherwise only
	/// the cells are drawn again.
	/// </summary>
	internal void OnColumnChanged(DataGridColumn column)
	{
		if (column == sortColumn && (useGroups || useSorting))
			RequestRebuild();
		else
			Invalidate();
	}

	/// <summary>
	/// A column's multi-line position changed: the row height may change with the lines.
	/// </summary>
	internal void OnColumnPositionChanged()
	{
		if (multiLine && !inMultilineRefresh)
			BuildLinesAndLayout();
	}

	internal void OnColumnsChanged()
	{
		if (sortColumn != null && !Columns.Contains(sortColumn))
			sortColumn = null;
		RequestRebuild();
	}

	#endregion

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			DetachDataSource();
			DisposeInput();
			DisposePaintResources();
		}
		base.Dispose(disposing);
	}
}
