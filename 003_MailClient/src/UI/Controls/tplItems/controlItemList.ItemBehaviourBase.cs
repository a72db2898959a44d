using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Storage.Application;
using MailClient.Storage.Query;
using MailClient.Storage.Views;
using MailClient.Common.UI;
using MailClient.UI.Controls.Mail;

namespace MailClient.UI.Controls.tplItems;

public abstract partial class controlItemList
{
	/// <summary>
	/// The part of a list that depends on the kind of its items, whatever that kind: it hooks the
	/// grid of the list and answers its events (cell texts and images, group titles, drawing,
	/// editing, swipes, multiline layout) through virtual methods, builds the columns and makes
	/// the view of the items. The typed part is controlItemListGeneric&lt;TItem&gt;.ItemBehaviour.
	/// </summary>
	public abstract class ItemBehaviourBase : IDisposable
	{
		/// <summary>
		/// The name of the categories column, shared by all item lists.
		/// </summary>
		public const string CATEGORY_COLUMN_NAME = "Categories";

		/// <summary>
		/// The list the behaviour belongs to.
		/// </summary>
		protected readonly controlItemList parentItemList;

		private readonly ControlDataGrid grid;
		private bool disposed;

		protected ItemBehaviourBase(controlItemList parentItemList)
		{
			this.parentItemList = parentItemList;
			grid = parentItemList.DataGrid;
			grid.CellNeedText += Grid_CellNeedText;
			grid.CellNeedImage += Grid_CellNeedImage;
			grid.NeedGroupTitle += Grid_NeedGroupTitle;
			grid.CellDoubleClicked += Grid_CellDoubleClicked;
			grid.SelectedIndicesChanged += Grid_SelectedIndicesChanged;
			grid.DrawCell += Grid_DrawCell;
			grid.ColumnNeedHighlightWord += Grid_ColumnNeedHighlightWord;
			grid.CellNeedWidth += Grid_CellNeedWidth;
			grid.RefreshMultilineContentPosition += Grid_RefreshMultilineContentPosition;
			grid.MultilineChanged += Grid_MultilineChanged;
			grid.RowSwipeStart += Grid_RowSwipeStart;
			grid.RowSwipeActionPerformed += Grid_RowSwipeActionPerformed;
			grid.SetPropertyError += Grid_SetPropertyError;
			grid.NeedMasterDetailDataSource += Grid_NeedMasterDetailDataSource;
			grid.NeedItemToAdd += Grid_NeedItemToAdd;
			grid.AddingNewItem += Grid_AddingNewItem;
			grid.SavingEditedValue += Grid_SavingEditedValue;
			grid.ValueChanging += Grid_ValueChanging;
			grid.ValueChanged += Grid_ValueChanged;
			grid.KeyDown += Grid_KeyDown;
			grid.LoadingValueForEdit += Grid_LoadingValueForEdit;
		}

		private void Grid_KeyDown(object? sender, KeyEventArgs e)
		{
			OnKeyDown(sender!, e);
		}

		private void Grid_LoadingValueForEdit(object? sender, DataGridLoadingValueForEditEventArgs e)
		{
			LoadingValueForEdit(sender!, e);
		}

		/// <summary>
		/// Unhooks the grid.
		/// </summary>
		public virtual void Dispose()
		{
			if (disposed)
				return;
			disposed = true;
			grid.CellNeedText -= Grid_CellNeedText;
			grid.CellNeedImage -= Grid_CellNeedImage;
			grid.NeedGroupTitle -= Grid_NeedGroupTitle;
			grid.CellDoubleClicked -= Grid_CellDoubleClicked;
			grid.SelectedIndicesChanged -= Grid_SelectedIndicesChanged;
			grid.DrawCell -= Grid_DrawCell;
			grid.ColumnNeedHighlightWord -= Grid_ColumnNeedHighlightWord;
			grid.CellNeedWidth -= Grid_CellNeedWidth;
			grid.RefreshMultilineContentPosition -= Grid_RefreshMultilineContentPosition;
			grid.MultilineChanged -= Grid_MultilineChanged;
			grid.RowSwipeStart -= Grid_RowSwipeStart;
			grid.RowSwipeActionPerformed -= Grid_RowSwipeActionPerformed;
			grid.SetPropertyError -= Grid_SetPropertyError;
			grid.NeedMasterDetailDataSource -= Grid_NeedMasterDetailDataSource;
			grid.NeedItemToAdd -= Grid_NeedItemToAdd;
			grid.KeyDown -= Grid_KeyDown;
			grid.LoadingValueForEdit -= Grid_LoadingValueForEdit;
			grid.AddingNewItem -= Grid_AddingNewItem;
			grid.SavingEditedValue -= Grid_SavingEditedValue;
			grid.ValueChanging -= Grid_ValueChanging;
			grid.ValueChanged -= Grid_ValueChanged;
		}

		#region View

		/// <summary>
		/// Makes the view of the items of the provider (sorted by the fields); the list shows it.
		/// </summary>
		public abstract object CreateItemsView(IViewProvider viewProvider, IUIDispatcher dispatcher, CancellationToken cancellationToken, params SortField[] sortFields);

		/// <summary>
		/// The kind of the items, for the categories they can have.
		/// </summary>
		public abstract ItemType CategoryParentType { get; }

		/// <summary>
		/// The sort of the column (by its name); by default the value the column is named after.
		/// </summary>
		public virtual SortField GetSortField(string columnName)
		{
			return new SortField(columnName);
		}

		/// <summary>
		/// Whether the first row (rather than the last) is selected when the view sorted by the
		/// fields is shown.
		/// </summary>
		public virtual bool ShouldSelectFirst(SortField[] sortFields)
		{
			return true;
		}

		/// <summary>
		/// Whether a row is selected when the view is shown.
		/// </summary>
		public virtual bool ShouldSelectRow()
		{
			return true;
		}

		/// <summary>
		/// Called when the list shows another folder.
		/// </summary>
		public virtual void OnFolderChanged(object sender, EventArgs e)
		{
		}

		#endregion

		#region Settings and columns

		/// <summary>
		/// Applies the settings to the grid: the binding of the bold font and the columns.
		/// </summary>
		public virtual void ReloadSettings()
		{
			string fontBinding = GetFontSelectionBindingProperty();
			grid.UseBindingFontSelection = !string.IsNullOrEmpty(fontBinding);
			grid.BindingFontSelectionProperty = string.IsNullOrEmpty(fontBinding) ? null : fontBinding;
			RefreshColumns();
		}

		/// <summary>
		/// The property of the items whose value makes their row bold (null or empty for none).
		/// </summary>
		public virtual string GetFontSelectionBindingProperty()
		{
			return string.Empty;
		}

		/// <summary>
		/// The default columns of a layout, or null when the behaviour has none for the kind.
		/// </summary>
		public virtual ColumnConfig GetColumnConfig(ColumnConfigKind kind, bool multiline, bool all)
		{
			return null!;
		}

		/// <summary>
		/// Builds the grid's columns from the layout of the list (or the behaviour's default layout
		/// when the list has none), then lets the behaviour add its own.
		/// </summary>
		public void RefreshColumns()
		{
			ColumnConfig config = parentItemList.ColumnConfig;
			if (config.Columns.Length == 0)
				config = GetColumnConfig(config.Kind, grid.MultiLine, false) ?? config;

			grid.BeginUpdate();
			try
			{
				grid.Columns.Clear();
				foreach (ColumnItem item in config.Columns)
				{
					DataGridColumn column = CreateDataGridColumn(item.Name);
					if (item.Width > 0)
						column.Width = item.Width;
					column.ShowSortArrow = ShouldDisplaySortColumn(column.Name);
					grid.Columns.Add(column);
				}
				AfterColumnsRefreshed();
			}
			finally
			{
				grid.EndUpdate();
			}
		}

		/// <summary>
		/// Makes the column of the name: the categories column, or a column that shows the
		/// property of the same name.
		/// </summary>
		public virtual DataGridColumn CreateDataGridColumn(string name)
		{
			if (name == CATEGORY_COLUMN_NAME)
			{
				return new DataGridColumn(name, Resources.UI_base.Tag, 60)
				{
					Binding = name,
					UseLetterLookup = false,
				};
			}
			return new DataGridColumn(name, name, 100) { Binding = name };
		}

		/// <summary>
		/// Called after the columns were built; the behaviour adds columns of its own here.
		/// </summary>
		public virtual void AfterColumnsRefreshed()
		{
		}

		/// <summary>
		/// Called when the DPI of the list changed.
		/// </summary>
		public virtual void Scale()
		{
			grid.Invalidate();
		}

		/// <summary>
		/// Called when the color theme changed.
		/// </summary>
		public virtual void OnThemeChanged()
		{
			grid.Invalidate();
		}

		/// <summary>
		/// Called when the grid switched between single line and multiline rows.
		/// </summary>
		public virtual void OnMultilineChanged()
		{
			ReloadSettings();
		}

		/// <summary>
		/// Called when the user turned the groups of the grid on or off.
		/// </summary>
		public virtual void OnUseGroupsChanged(bool useGroups)
		{
		}

		private void Grid_MultilineChanged(object? sender, EventArgs e)
		{
			OnMultilineChanged();
		}

		#endregion

		#region Cell texts and images

		/// <summary>
		/// The text of a cell; by default the text of the column's binding.
		/// </summary>
		public virtual string GetCellText(int rowIndex, DataGridColumn column, object boundObject)
		{
			return GetBoundText(column, boundObject);
		}

		/// <summary>
		/// The image of a cell; by default the image of the column's binding.
		/// </summary>
		public virtual Image GetCellImage(int rowIndex, DataGridColumn column, object boundObject)
		{
			object? value = grid.GetBoundValue(boundObject, column);
			if (column.ImageBinding is { } imageBinding)
				return imageBinding.GetImage(value)!;
			return (value as Image)!;
		}

		/// <summary>
		/// The text of the column's binding in the item, as the grid shows it.
		/// </summary>
		protected string GetBoundText(DataGridColumn column, object boundObject)
		{
			if (string.IsNullOrEmpty(column.Binding))
				return string.Empty;
			return grid.GetBoundValue(boundObject, column) switch
			{
				null => string.Empty,
				string s => s,
				DateTime dateTime => grid.GetDateTimeCellText(column, dateTime),
				bool => string.Empty,
				Image => string.Empty,
				IFormattable formattable => formattable.ToString(null, System.Globalization.CultureInfo.CurrentCulture),
				System.Collections.IEnumerable list => string.Join(", ", list.Cast<object?>()),
				var other => other.ToString() ?? string.Empty,
			};
		}

		private void Grid_CellNeedText(object? sender, DataGridCellNeedValueEventArgs e)
		{
			if (e.BoundObject != null && e.BoundObject is not DataGridGroup)
				e.Value = GetCellText(e.RowIndex, e.Column, e.BoundObject);
		}

		private void Grid_CellNeedImage(object? sender, DataGridCellNeedValueEventArgs e)
		{
			if (e.BoundObject != null && e.BoundObject is not DataGridGroup)
				e.Value = GetCellImage(e.RowIndex, e.Column, e.BoundObject);
		}

		#endregion

		#region Grid events

		/// <summary>
		/// Gives the title of a group of rows.
		/// </summary>
		public virtual void NeedGroupTitle(object sender, DataGridNeedGroupTitleEventArgs e)
		{
		}

		/// <summary>
		/// Opens the focused item (double click or Enter).
		/// </summary>
		public virtual void OnOpen(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Called when the selection changed.
		/// </summary>
		public virtual void OnSelect(object sender, EventArgs e)
		{
			UpdateSelectedItem();
		}

		/// <summary>
		/// Shows the selected item where the list shows it (e.g. a detail view).
		/// </summary>
		protected virtual void UpdateSelectedItem()
		{
		}

		/// <summary>
		/// Draws a cell that needs drawing of its own (set e.Handled).
		/// </summary>
		public virtual void DataGrid_DrawCell(object sender, DrawDataGridCellEventArgs e)
		{
			// The category column shows the item's categories as chips (or squares when compact).
			if (!e.Handled && e.Column.Name == CATEGORY_COLUMN_NAME && e.BoundObject is ICategorizableItem)
			{
				DrawCategories(e, out _);
				e.Handled = true;
			}
		}

		/// <summary>
		/// The middle grey of the grid's grey images; recolouring replaces it by the theme's tint.
		/// </summary>
		protected static readonly Color GridImageMiddleColor = Color.FromArgb(105, 107, 108);

		/// <summary>
		/// Whether the categories are drawn as small squares instead of chips with their names.
		/// </summary>
		public virtual bool UseCompactCategories => false;

		/// <summary>The smaller font of the category chips, made on first use from the list's font.</summary>
		private Font? categoryChipFont;

		/// <summary>The widths of the category names measured so far.</summary>
		private readonly Dictionary<string, int> categoryTextWidths = new Dictionary<string, int>();

		private Font CategoryChipFont => categoryChipFont ??= FontCache.CreateFont(parentItemList.Font.FontFamily, parentItemList.Font.SizeInPoints * 0.9f);

		/// <summary>
		/// The width the categories of the item need in the category column; compact when they are
		/// drawn as squares (always with <see cref="UseCompactCategories"/>, else when the chips do
		/// not fit the available space).
		/// </summary>
		protected virtual void GetCategoriesPreferredWidth(DataGridColumn column, Graphics gr, object item, int availableSpace, out int preferredWidth, out bool compact)
		{
			preferredWidth = 0;
			compact = UseCompactCategories;
			if (item is not ICategorizableItem categorizable)
				return;
			var categories = MailClient.UI.Categories.CommonOperations.GetDisplayCategories(categorizable, parentItemList.Folder!);
			if (categories.Count == 0)
				return;
			SizeF scaleFactor = ScaleUtils.GetScaleFactor(parentItemList);
			if (!compact)
			{
				preferredWidth = CategoryPaintUtils.GetTotalCategoryWidth(categories, CategoryChipFont, scaleFactor, categoryTextWidths);
				compact = availableSpace > 0 && preferredWidth > availableSpace;
			}
			if (compact)
				preferredWidth = CategoryPaintUtils.GetTotalCategoryCompactWidth(categories, scaleFactor);
		}

		/// <summary>
		/// Draws the categories of the cell's item from the left of the cell; <paramref name="xPos"/>
		/// is where drawing can go on after them.
		/// </summary>
		protected virtual void DrawCategories(DrawDataGridCellEventArgs e, out int xPos)
		{
			xPos = e.ClientBounds.X;
			if (e.BoundObject is not ICategorizableItem categorizable)
				return;
			var categories = MailClient.UI.Categories.CommonOperations.GetDisplayCategories(categorizable, parentItemList.Folder!);
			if (categories.Count == 0)
				return;
			GetCategoriesPreferredWidth(e.Column, e.Graphics, categorizable, e.ClientBounds.Width, out int width, out bool compact);
			width = Math.Min(width, e.ClientBounds.Width);
			using var pen = new Pen(e.TextColor);
			CategoryPaintUtils.DrawCategories(e.Graphics, new Rectangle(e.ClientBounds.X, e.ClientBounds.Y, width, e.ClientBounds.Height),
				categories, CategoryChipFont, categoryTextWidths, ScaleUtils.GetScaleFactor(parentItemList), pen, compact);
			xPos = e.ClientBounds.X + width + parentItemList.Scale(4);
		}

		/// <summary>
		/// A key pressed in the grid (before the grid's own handling of the list); set e.Handled
		/// when the behaviour used it.
		/// </summary>
		public virtual void OnKeyDown(object sender, KeyEventArgs e)
		{
		}

		/// <summary>Whether the header of the column shows the sort arrow when the items are sorted by it.</summary>
		public virtual bool ShouldDisplaySortColumn(string column) => true;

		/// <summary>Gives the value an edited cell starts with (e.Value), when it differs from the bound one.</summary>
		public virtual void LoadingValueForEdit(object sender, DataGridLoadingValueForEditEventArgs e)
		{
		}

		/// <summary>
		/// Gives the words of the search highlighted in a column.
		/// </summary>
		protected virtual void DataGrid_ColumnNeedHighlightWord(object sender, DataGridColumnNeedHighlightWordEventArgs e)
		{
		}

		/// <summary>
		/// Gives the width a cell needs in the multiline layout.
		/// </summary>
		protected virtual void DataGrid_CellNeedWidth(object sender, DataGridMasterDetailComboOwnerDrawNeedWidthEventArgs e)
		{
			if (e.Column.Name == CATEGORY_COLUMN_NAME && e.DataObject is ICategorizableItem)
			{
				GetCategoriesPreferredWidth(e.Column, e.Graphics, e.DataObject, e.AvailableSpace, out int preferredWidth, out _);
				e.PreferredWidth = preferredWidth;
			}
		}

		/// <summary>
		/// Whether the behaviour places the fields of the multiline layout itself
		/// (<see cref="LayoutFields"/>).
		/// </summary>
		public virtual bool UseCustomLayout => false;

		/// <summary>
		/// Places the fields of the multiline layout when <see cref="UseCustomLayout"/> is true.
		/// </summary>
		public virtual void LayoutFields(ControlDataGrid controlDataGrid, DataGridRefreshMultilineContentPositionsEventArgs e)
		{
		}

		/// <summary>
		/// The values that the conditions of type TQuery of the highlighted search look for, or
		/// null when the search has none.
		/// </summary>
		protected IEnumerable<string>? GetValueFromSearchQuery<TQuery>() where TQuery : QueryCondition
		{
			List<TQuery>? found = parentItemList.HighlightQuery?.Find<TQuery>().ToList();
			if (found == null || found.Count == 0)
				return null;
			return found
				.Select(q => Convert.ToString(QueryCondition.GetFieldValue(q, "Value"), System.Globalization.CultureInfo.CurrentCulture))
				.Where(v => !string.IsNullOrEmpty(v))
				.Select(v => v!)
				.ToList();
		}

		/// <summary>
		/// The tint of the header images whose theme tint is transparent.
		/// </summary>
		protected Color GridImageHeaderFallbackColor => grid.HeaderForeColor;

		/// <summary>
		/// The position of the mouse pointer on the screen.
		/// </summary>
		protected static Point MousePosition => Control.MousePosition;

		private void Grid_NeedGroupTitle(object? sender, DataGridNeedGroupTitleEventArgs e)
		{
			if (e.Column != null && e.Group.Count > 0)
				NeedGroupTitle(sender!, e);
		}

		private void Grid_CellDoubleClicked(object? sender, DataGridCellClickedEventArgs e)
		{
			if (e.BoundObject != null && e.BoundObject is not DataGridGroup && e.MouseButtons == MouseButtons.Left)
				OnOpen(sender!, e);
		}

		private void Grid_SelectedIndicesChanged(object? sender, EventArgs e)
		{
			OnSelect(sender!, e);
		}

		private void Grid_DrawCell(object? sender, DrawDataGridCellEventArgs e)
		{
			DataGrid_DrawCell(sender!, e);
		}

		private void Grid_ColumnNeedHighlightWord(object? sender, DataGridColumnNeedHighlightWordEventArgs e)
		{
			DataGrid_ColumnNeedHighlightWord(sender!, e);
		}

		private void Grid_CellNeedWidth(object? sender, DataGridMasterDetailComboOwnerDrawNeedWidthEventArgs e)
		{
			DataGrid_CellNeedWidth(sender!, e);
		}

		private void Grid_RefreshMultilineContentPosition(object? sender, DataGridRefreshMultilineContentPositionsEventArgs e)
		{
			if (UseCustomLayout)
				LayoutFields(grid, e);
		}

		#endregion

		#region Swipes

		/// <summary>
		/// A row is being swiped: sets up the swipe (by default a swipe deletes the row).
		/// </summary>
		public virtual void RowSwipeStart(object sender, DataGridRowSwipeEventArgs e)
		{
			SetSwipe(sender, e, RowSwipeAction.Delete, null);
		}

		/// <summary>
		/// The swipe of a row was performed; the behaviour runs its action. The base repaints the
		/// grid.
		/// </summary>
		public virtual void RowSwipeActionPerformed(object sender, DataGridRowSwipeActionEventArgs e)
		{
			SwipeState = null;
			grid.Invalidate();
		}

		/// <summary>
		/// The state the swiped row shows (e.g. whether it is flagged, for a flag swipe).
		/// </summary>
		protected object? SwipeState { get; private set; }

		/// <summary>
		/// Sets the action of the swipe that starts; a disabled action cancels the swipe.
		/// </summary>
		protected void SetSwipe(object sender, DataGridRowSwipeEventArgs e, RowSwipeAction action, object? actionTag)
		{
			if (action == RowSwipeAction.Disabled)
			{
				e.Cancel = true;
				return;
			}
			e.ActionTag = action;
			SwipeState = actionTag;
			grid.Invalidate();
		}

		private void Grid_RowSwipeStart(object? sender, DataGridRowSwipeEventArgs e)
		{
			RowSwipeStart(sender!, e);
		}

		private void Grid_RowSwipeActionPerformed(object? sender, DataGridRowSwipeActionEventArgs e)
		{
			RowSwipeActionPerformed(sender!, e);
		}

		#endregion

		#region Editing

		/// <summary>
		/// Setting the value of a cell failed: the error is shown.
		/// </summary>
		public virtual void OnSetPropertyError(object sender, DataGridSetPropertyErrorHandlerEventArgs e)
		{
			MailClient.Common.UI.MessageBox.Show((e.Exception?.InnerException ?? e.Exception)?.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Gives the rows of the drop-down list of a master-detail cell.
		/// </summary>
		public virtual void OnNeedMasterDetailDataSource(object sender, DataGridNeedMasterDetailDataSourceEventArgs e)
		{
		}

		/// <summary>
		/// The new item of the add-item row, or null when the behaviour adds none.
		/// </summary>
		public virtual object? OnNeedItemToAdd()
		{
			return null;
		}

		/// <summary>
		/// The item of the add-item row is added to the list; the item as added is returned.
		/// </summary>
		public virtual object? OnAddingNewItem(object itemToAdd)
		{
			return itemToAdd;
		}

		/// <summary>
		/// The grid saves the edited value of a cell (set e.Handled when the behaviour saved it).
		/// </summary>
		public virtual void SavingEditedValue(object sender, DataGridSavingEditedValueEventArgs e)
		{
		}

		/// <summary>
		/// The value of a cell is about to change.
		/// </summary>
		public virtual void OnValueChanging(object sender, DataGridValueChangingEventArgs e)
		{
		}

		/// <summary>
		/// The value of a cell changed.
		/// </summary>
		public virtual void OnValueChanged(object sender, DataGridValueChangedEventArgs e)
		{
		}

		private void Grid_SetPropertyError(object? sender, DataGridSetPropertyErrorHandlerEventArgs e)
		{
			OnSetPropertyError(sender!, e);
		}

		private void Grid_NeedMasterDetailDataSource(object? sender, DataGridNeedMasterDetailDataSourceEventArgs e)
		{
			OnNeedMasterDetailDataSource(sender!, e);
		}

		private void Grid_NeedItemToAdd(object? sender, DataGridNeedItemToAddEventArgs e)
		{
			e.Item ??= OnNeedItemToAdd();
		}

		private void Grid_AddingNewItem(object? sender, DataGridAddingNewItemEventArgs e)
		{
			e.AddedItem = OnAddingNewItem(e.ItemToAdd);
		}

		private void Grid_SavingEditedValue(object? sender, DataGridSavingEditedValueEventArgs e)
		{
			SavingEditedValue(sender!, e);
		}

		private void Grid_ValueChanging(object? sender, DataGridValueChangingEventArgs e)
		{
			OnValueChanging(sender!, e);
		}

		private void Grid_ValueChanged(object? sender, DataGridValueChangedEventArgs e)
		{
			OnValueChanged(sender!, e);
		}

		#endregion
	}
}
