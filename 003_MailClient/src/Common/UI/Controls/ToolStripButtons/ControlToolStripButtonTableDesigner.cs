/*
 * Drops down a fixed grid control, a separator and a "More rows and columns" item under the
 * button. Moving the mouse over the grid sets the hovered block of rows and columns, which the
 * grid paints as highlighted cells with a size caption. A click copies that block into TableRows
 * and TableColumns on the owning button, closes the drop-down and raises TableSizeSelected.
 * Leaving the grid resets the block to none, so a click then does nothing. The menu item only
 * raises InsertTableNeeded and leaves TableRows and TableColumns unchanged.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlToolStrip;

namespace MailClient.Common.UI.Controls.ToolStripButtons;

/// <summary>
/// A tool strip button that drops down a grid of cells: the cells under the mouse give the size
/// of the table to insert (TableSizeSelected on a click); "More rows and columns" asks for a
/// table of another size (InsertTableNeeded).
/// </summary>
public class ControlToolStripButtonTableDesigner : ControlToolStripButton
{
	/// <summary>
	/// Cells per side; it also caps a pick, so a table chosen here has at most 8 rows and 8
	/// columns.
	/// </summary>
	private const int GridSize = 8;
	private readonly TableGrid grid;

	public ControlToolStripButtonTableDesigner()
	{
		grid = new TableGrid(this);
		// AutoSize is off so the host keeps the grid's own size of 145 by 166 pixels in the
		// drop-down.
		var host = new ToolStripControlHost(grid) { AutoSize = false, Size = grid.Size, Margin = Padding.Empty, Padding = Padding.Empty };
		DropDownItems.Add(host);
		DropDownItems.Add(new ToolStripSeparator());
		// The handler passes the button itself, not the menu item, as the sender.
		DropDownItems.Add(new ToolStripMenuItem(MailClient.Resources.UI.Controls_base.InsertTableMore, null, (s, e) => InsertTableNeeded?.Invoke(this, EventArgs.Empty)));
	}

	/// <summary>The number of rows picked.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public int TableRows { get; set; } = 1;

	/// <summary>The number of columns picked.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public int TableColumns { get; set; } = 1;

	/// <summary>Raised when a size was picked in the grid.</summary>
	public event EventHandler? TableSizeSelected;

	/// <summary>Raised when a table of another size is asked for.</summary>
	public event EventHandler? InsertTableNeeded;

	protected override void OnClick(EventArgs e)
	{
		base.OnClick(e);
		// A click on the button opens the grid rather than inserting anything itself.
		ShowDropDown();
	}

	private sealed class TableGrid : Control
	{
		private readonly ControlToolStripButtonTableDesigner owner;
		/// <summary>
		/// Zero while the mouse is not over the grid, otherwise 1 to GridSize; OnPaint and
		/// OnMouseClick both read these.
		/// </summary>
		private int rows;
		private int columns;

		public TableGrid(ControlToolStripButtonTableDesigner owner)
		{
			this.owner = owner;
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			// 8 × 18 + 1 = 145 pixels wide leaves room for the last cell border; the extra 22
			// pixels at the bottom hold the size caption.
			Size = new Size(GridSize * CellSize + 1, GridSize * CellSize + 22);
		}

		private static int CellSize => 18;

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// For example X = 40 gives 40 / 18 + 1 = 3 columns; Y = 150, inside the caption strip,
			// gives 9, which is clamped to 8 rows.
			int newColumns = Math.Min(GridSize, Math.Max(1, e.X / CellSize + 1));
			int newRows = Math.Min(GridSize, Math.Max(1, e.Y / CellSize + 1));
			// Repaints only when the hovered block really changes, not on every mouse move.
			if (newColumns != columns || newRows != rows)
			{
				columns = newColumns;
				rows = newRows;
				Invalidate();
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			// Zero hides the highlight and caption and makes the next click do nothing.
			rows = columns = 0;
			Invalidate();
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (rows == 0 || columns == 0)
				return;
			owner.TableRows = rows;
			owner.TableColumns = columns;
			// The drop-down is closed before the event is raised, so handlers run with it already
			// closed.
			owner.DropDown.Close(ToolStripDropDownCloseReason.ItemClicked);
			owner.TableSizeSelected?.Invoke(owner, EventArgs.Empty);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.Clear(SystemColors.Window);
			for (int row = 0; row < GridSize; row++)
			{
				for (int column = 0; column < GridSize; column++)
				{
					// Each cell is 16 pixels square, inset by 1 pixel in its 18 pixel slot, so
					// neighbouring cells stay apart.
					var cell = new Rectangle(column * CellSize + 1, row * CellSize + 1, CellSize - 2, CellSize - 2);
					// Highlights the top-left block of rows × columns cells.
					bool picked = row < rows && column < columns;
					using (var brush = new SolidBrush(picked ? SystemColors.Highlight : SystemColors.Window))
						e.Graphics.FillRectangle(brush, cell);
					e.Graphics.DrawRectangle(SystemPens.ControlDark, cell);
				}
			}
			if (rows > 0 && columns > 0)
			{
				// The format receives columns first and rows second, and is centred in the 22
				// pixel strip below the cells.
				TextRenderer.DrawText(e.Graphics, string.Format(MailClient.Resources.UI.Controls_base.TableSize, columns, rows), Font,
					new Rectangle(0, GridSize * CellSize, Width, 22), SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}
		}
	}
}
