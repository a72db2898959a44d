/*
 * Exposes the grid to screen readers as a list. When UseVirtualModeForAccessibility is set, one
 * row object per row index is made on demand. Each is named from its row's texts and reports
 * Selected and Focused from the grid's selection and focused row. Otherwise the base control's
 * children are used. RefreshAccessibility tells clients to read the list again after the rows or
 * the selection change.
 */
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls.ControlDataGrid;

public partial class ControlDataGrid
{
	/// <summary>
	/// The grid for screen readers: a list whose children are the rows (with
	/// <see cref="UseVirtualModeForAccessibility"/>), each named by its cells' texts.
	/// </summary>
	private sealed class GridAccessibleObject : ControlAccessibleObject
	{
		private readonly ControlDataGrid grid;

		public GridAccessibleObject(ControlDataGrid grid)
			: base(grid)
		{
			this.grid = grid;
		}

		public override AccessibleRole Role => AccessibleRole.List;

		public override int GetChildCount() => grid.UseVirtualModeForAccessibility ? grid.rows.Count : base.GetChildCount();

		public override AccessibleObject? GetChild(int index)
		{
			if (!grid.UseVirtualModeForAccessibility)
				return base.GetChild(index);
			// A new row object is made on each call and keeps only the row index; an index outside
			// the rows gives null.
			return index >= 0 && index < grid.rows.Count ? new RowAccessibleObject(grid, index, this) : null;
		}

		public override AccessibleObject? GetFocused()
		{
			return grid.UseVirtualModeForAccessibility && grid.focusedRow >= 0 ? new RowAccessibleObject(grid, grid.focusedRow, this) : base.GetFocused();
		}
	}

	private sealed class RowAccessibleObject : AccessibleObject
	{
		private readonly ControlDataGrid grid;
		private readonly int row;
		private readonly AccessibleObject parent;

		public RowAccessibleObject(ControlDataGrid grid, int row, AccessibleObject parent)
		{
			this.grid = grid;
			this.row = row;
			this.parent = parent;
		}

		public override AccessibleObject Parent => parent;

		public override AccessibleRole Role => AccessibleRole.ListItem;

		public override string? Name
		{
			// The index is checked again on each read because the rows may have been rebuilt with
			// fewer rows after this object was handed out.
			get => row < grid.rows.Count ? grid.GetAccessibilityText(row) : null;
			set { }
		}

		public override System.Drawing.Rectangle Bounds => grid.RectangleToScreen(grid.GetRowBoundaries(row));

		public override AccessibleStates State
		{
			get
			{
				var state = AccessibleStates.Selectable | AccessibleStates.Focusable;
				if (row < grid.rows.Count && grid.selection.Contains(grid.rows[row]))
					state |= AccessibleStates.Selected;
				if (row == grid.focusedRow)
					state |= AccessibleStates.Focused;
				return state;
			}
		}
	}

	protected override AccessibleObject CreateAccessibilityInstance() => new GridAccessibleObject(this);

	/// <summary>
	/// The text a screen reader gets for a row: what NeedAccessibilityItemText gives, followed by
	/// the cells' texts (from NeedAccessibilityColumnValue where it gives one).
	/// </summary>
	private string GetAccessibilityText(int row)
	{
		var item = rows[row];
		var parts = new List<string>();
		if (NeedAccessibilityItemText != null)
		{
			var e = new DataGridCellNeedValueEventArgs(row, null!, item, null);
			NeedAccessibilityItemText(this, e);
			if (e.Value is string text && text.Length > 0)
				parts.Add(text);
		}
		foreach (var column in Columns)
		{
			// Zero-width columns are skipped unless the multi-line view places them in its
			// content.
			if (column.DisplayWidth <= 0 && !(multiLine && column.MultiLineContentPosition != null))
				continue;
			object? value = column.ShowsText() ? GetCellText(column, item, row) : null;
			if (NeedAccessibilityColumnValue != null)
			{
				var e = new DataGridCellNeedValueEventArgs(row, column, item, value);
				NeedAccessibilityColumnValue(this, e);
				value = e.Value;
			}
			if (value is string s && s.Length > 0)
				parts.Add(s);
		}
		// Empty texts were left out above. For example, an item text "Unread" with cells "Alice"
		// and "Hello" gives "Unread, Alice, Hello".
		return string.Join(", ", parts);
	}

	/// <summary>
	/// Tells screen readers that the rows or the selection changed.
	/// </summary>
	private void RefreshAccessibility()
	{
		// Notifications are sent only in virtual mode and only once the window handle exists.
		if (UseVirtualModeForAccessibility && IsHandleCreated)
			AccessibilityNotifyClients(AccessibleEvents.Reorder, -1);
	}
}
