using System.Collections;
using System.ComponentModel;

namespace MailClient.Common.UI.Controls.ControlDataGrid;

public partial class ControlDataGrid
{
	/// <summary>
	/// The selected rows by their row index; adding or removing an index selects or unselects its
	/// row.
	/// </summary>
	public class SelectedRowCollection : ICollection<int>
	{
		private readonly ControlDataGrid owner;

		internal SelectedRowCollection(ControlDataGrid owner)
		{
			this.owner = owner;
		}

		public int Count => owner.selection.Count;

		public bool IsReadOnly => false;

		public void Add(int rowIndex)
		{
			if (rowIndex < 0 || rowIndex >= owner.rows.Count)
				return;
			if (owner.selection.Add(owner.rows[rowIndex]))
			{
				owner.InvalidateWithCheck(rowIndex);
				owner.OnSelectionChanged();
			}
		}

		public bool Remove(int rowIndex)
		{
			if (rowIndex < 0 || rowIndex >= owner.rows.Count)
				return false;
			if (!owner.selection.Remove(owner.rows[rowIndex]))
				return false;
			owner.InvalidateWithCheck(rowIndex);
			owner.OnSelectionChanged();
			return true;
		}

		public void Clear()
		{
			owner.SetSelection(Array.Empty<object>());
		}

		public bool Contains(int rowIndex) => rowIndex >= 0 && rowIndex < owner.rows.Count && owner.selection.Contains(owner.rows[rowIndex]);

		public void CopyTo(int[] array, int arrayIndex)
		{
			foreach (var row in this)
				array[arrayIndex++] = row;
		}

		public IEnumerator<int> GetEnumerator()
		{
			return owner.selection.Select(item => owner.rowOfItem.TryGetValue(item, out int row) ? row : -1).Where(row => row >= 0).OrderBy(row => row).ToList().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	private readonly HashSet<object> selection = new HashSet<object>();
	private object? focusedItem;
	private int focusedRow = -1;
	private int anchorRow = -1;
	private int hoveredRow = -1;
	private DataGridGroup? selectedGroup;

	[Browsable(false)]
	public SelectedRowCollection SelectedRows { get; }

	/// <summary>
	/// The selected row objects in the order of the rows.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public IList<object> SelectedItems
	{
		get => SelectedRows.Select(row => rows[row]).ToList();
		set => SetSelection(value ?? (IEnumerable<object>)Array.Empty<object>());
	}

	[Browsable(false)]
	public int SelectedItemsCount => selection.Count;

	/// <summary>
	/// The selected rows by their index in the data source.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public IList<int> SelectedIndices
	{
		get
		{
			if (dataSource == null)
				return new List<int>();
			return SelectedItems.Select(item => dataSource.IndexOf(item)).Where(index => index >= 0).OrderBy(index => index).ToList();
		}
		set
		{
			var items = new List<object>();
			if (dataSource != null && value != null)
			{
				foreach (int index in value)
				{
					if (index >= 0 && index < dataSource.Count && dataSource[index] != null)
						items.Add(dataSource[index]!);
				}
			}
			SetSelection(items);
		}
	}

	/// <summary>
	/// The row object that has the focus (the current row), or null. Setting it moves the focus
	/// to the object's row, when it is listed, and leaves the selection as it is.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public object? FocusedItem
	{
		get => focusedItem;
		set
		{
			int row = value != null ? GetRowOfItem(value) : -1;
			SetFocusedRow(row, false);
		}
	}

	/// <summary>
	/// Row index of <see cref="FocusedItem"/>, or -1.
	/// </summary>
	[Browsable(false)]
	public int FocusedRow => focusedRow;

	/// <summary>
	/// Index of <see cref="FocusedItem"/> in the data source, or -1.
	/// </summary>
	[Browsable(false)]
	public int FocusedIndex => focusedItem != null && dataSource != null ? dataSource.IndexOf(focusedItem) : -1;

	[Browsable(false)]
	public bool IsFocusedItemSelected => focusedItem != null && selection.Contains(focusedItem);

	/// <summary>
	/// Row index of the row under the mouse, or -1.
	/// </summary>
	[Browsable(false)]
	public int HoveredRow => hoveredRow;

	/// <summary>
	/// The row object under the mouse, or null.
	/// </summary>
	[Browsable(false)]
	public object? HoveredItem => hoveredRow >= 0 && hoveredRow < rows.Count ? rows[hoveredRow] : null;

	private int GetRowOfItem(object item) => rowOfItem.TryGetValue(item, out int row) ? row : -1;

	/// <summary>
	/// Replaces the selection by the listed objects that are rows of the grid.
	/// </summary>
	private void SetSelection(IEnumerable<object> items)
	{
		var newSelection = new HashSet<object>(items.Where(item => item != null && rowOfItem.ContainsKey(item)));
		selectedGroup = null;
		if (newSelection.SetEquals(selection))
			return;
		selection.Clear();
		selection.UnionWith(newSelection);
		Invalidate();
		OnSelectionChanged();
	}

	private void OnSelectionChanged()
	{
		SelectedIndicesChanged?.Invoke(this, EventArgs.Empty);
		RefreshAccessibility();
	}

	private void OnFocusedIndexChanged()
	{
		FocusedIndexChanged?.Invoke(this, new DataGridFocusedIndexChangedEventArgs());
	}

	/// <summary>
	/// Moves the focus to the row (or nowhere for -1).
	/// </summary>
	private void SetFocusedRow(int row, bool ensureVisible)
	{
		if (row >= rows.Count)
			row = -1;
		object? item = row >= 0 ? rows[row] : null;
		bool changed = !Equals(item, focusedItem) || row != focusedRow;
		int oldRow = focusedRow;
		focusedItem = item;
		focusedRow = row;
		if (ensureVisible && row >= 0)
			EnsureRowVisible(row);
		if (changed)
		{
			InvalidateWithCheck(oldRow);
			InvalidateWithCheck(row);
			if (editor != null && !editorAddsItem)
				CommitEdit();
			OnFocusedIndexChanged();
		}
	}

	/// <summary>
	/// Focuses the row and selects it the way a click with the modifier keys does: alone, added
	/// to or removed from the selection (control), or the range from the anchor (shift).
	/// </summary>
	private void SelectRow(int row, bool control, bool shift)
	{
		if (row < 0 || row >= rows.Count)
			return;
		if (!MultiSelect)
		{
			control = false;
			shift = false;
		}
		if (inSelectMode)
			control = !shift;

		if (shift && anchorRow >= 0 && anchorRow < rows.Count)
		{
			var range = VisibleRowsBetween(anchorRow, row).Select(r => rows[r]);
			SetSelection(control ? selection.Concat(range).ToList() : range.ToList());
		}
		else if (control)
		{
			var newSelection = new List<object>(selection);
			if (!newSelection.Remove(rows[row]))
				newSelection.Add(rows[row]);
			SetSelection(newSelection);
			anchorRow = row;
		}
		else
		{
			SetSelection(new[] { rows[row] });
			anchorRow = row;
		}
		SetFocusedRow(row, true);
	}

	/// <summary>
	/// The rows shown from one row to the other (both included), in the order they are shown.
	/// </summary>
	private IEnumerable<int> VisibleRowsBetween(int a, int b)
	{
		var visible = VisibleRows();
		int ia = visible.IndexOf(a), ib = visible.IndexOf(b);
		if (ia < 0 || ib < 0)
			return new[] { b };
		if (ia > ib)
			(ia, ib) = (ib, ia);
		return visible.GetRange(ia, ib - ia + 1);
	}

	/// <summary>
	/// The rows that are shown (not in collapsed groups), in the order they are shown.
	/// </summary>
	private List<int> VisibleRows()
	{
		return lines.Where(l => l.Kind == LineKind.Item).Select(l => l.Row).ToList();
	}

	public void SelectAll()
	{
		if (!MultiSelect && rows.Count > 1)
			return;
		SetSelection(rows);
		if (focusedRow < 0 && rows.Count > 0)
			SetFocusedRow(VisibleRows().FirstOrDefault(), false);
	}

	/// <summary>
	/// Focuses and selects the first row shown.
	/// </summary>
	public void SelectFirst()
	{
		var visible = VisibleRows();
		if (visible.Count > 0)
			SelectRow(visible[0], false, false);
		else if (rows.Count > 0)
			SelectRow(0, false, false);
	}

	/// <summary>
	/// Focuses and selects the last row shown.
	/// </summary>
	public void SelectLast()
	{
		var visible = VisibleRows();
		if (visible.Count > 0)
			SelectRow(visible[visible.Count - 1], false, false);
		else if (rows.Count > 0)
			SelectRow(rows.Count - 1, false, false);
	}

	/// <summary>
	/// Focuses and selects the row after the focused one.
	/// </summary>
	public void SelectNext()
	{
		SelectNext((_, _) => true);
	}

	/// <summary>
	/// Focuses and selects the next row after the focused one for which the condition (row index,
	/// row object) holds; rows in collapsed groups count too.
	/// </summary>
	public void SelectNext(Func<int, object, bool> condition)
	{
		for (int row = focusedRow + 1; row < rows.Count; row++)
		{
			if (condition(row, rows[row]))
			{
				SelectRow(row, false, false);
				return;
			}
		}
	}

	public void SelectPrevious()
	{
		SelectPrevious((_, _) => true);
	}

	/// <summary>
	/// Focuses and selects the nearest row before the focused one for which the condition (row
	/// index, row object) holds.
	/// </summary>
	public void SelectPrevious(Func<int, object, bool> condition)
	{
		int start = focusedRow < 0 ? rows.Count : focusedRow;
		for (int row = start - 1; row >= 0; row--)
		{
			if (condition(row, rows[row]))
			{
				SelectRow(row, false, false);
				return;
			}
		}
	}

	/// <summary>
	/// Moves the focus by a number of shown rows, with the selection following as for a click.
	/// </summary>
	private void MoveFocus(int delta, bool control, bool shift)
	{
		var visible = VisibleRows();
		if (visible.Count == 0)
			return;
		int index = focusedRow >= 0 ? visible.IndexOf(focusedRow) : -1;
		int target;
		if (index < 0)
			target = delta > 0 ? 0 : visible.Count - 1;
		else
			target = Math.Max(0, Math.Min(visible.Count - 1, index + delta));
		if (control && !shift)
		{
			// Control moves the focus only; space then adds the row to the selection.
			SetFocusedRow(visible[target], true);
			return;
		}
		SelectRow(visible[target], false, shift);
	}

	/// <summary>
	/// Number of rows that fit in the view.
	/// </summary>
	private int RowsPerPage => Math.Max(1, RowsArea.Height / Math.Max(1, CurrentRowHeight));
}
