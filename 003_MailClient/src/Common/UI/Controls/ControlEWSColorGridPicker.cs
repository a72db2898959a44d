/*
 * Draws a fixed palette as a grid of cells that split the client area evenly, and turns mouse
 * input into hover and selection state. CellBounds maps a palette index to its cell, and IndexAt
 * maps a point back by testing each cell in turn. Mouse move and leave keep hoverIndex current,
 * and a left click on a cell sets SelectedColor and raises SelectedColorChanged. OnPaint reads
 * both fields to outline the selected swatch in the highlight color and the hovered one in a
 * darker control color.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// Grid of the 25 preset colors that Exchange allows for categories; clicking a cell selects its
/// color.
/// </summary>
[DefaultEvent("SelectedColorChanged")]
public class ControlEWSColorGridPicker : Control
{
	// The Exchange category presets 0-24: light row then dark row of the same hues.
	private static readonly Color[] PresetColors =
	{
		Color.FromArgb(232, 17, 35), Color.FromArgb(255, 140, 0), Color.FromArgb(244, 185, 126), Color.FromArgb(255, 241, 0), Color.FromArgb(0, 158, 73),
		Color.FromArgb(0, 178, 148), Color.FromArgb(117, 141, 56), Color.FromArgb(0, 120, 215), Color.FromArgb(92, 45, 145), Color.FromArgb(190, 21, 85),
		Color.FromArgb(117, 139, 164), Color.FromArgb(74, 92, 115), Color.FromArgb(171, 171, 171), Color.FromArgb(102, 102, 102), Color.FromArgb(0, 0, 0),
		Color.FromArgb(164, 38, 44), Color.FromArgb(202, 80, 16), Color.FromArgb(167, 115, 68), Color.FromArgb(193, 156, 0), Color.FromArgb(16, 124, 16),
		Color.FromArgb(0, 130, 114), Color.FromArgb(85, 107, 47), Color.FromArgb(0, 78, 140), Color.FromArgb(50, 20, 90), Color.FromArgb(130, 0, 60),
	};
	private const int Columns = 5;

	private Color selectedColor = Color.Empty;
	private int hoverIndex = -1;

	public ControlEWSColorGridPicker()
	{
		// Cell sizes depend on the control's size, so ResizeRedraw repaints the whole grid on
		// every resize.
		SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		Cursor = Cursors.Hand;
	}

	/// <summary>
	/// The selected color; Color.Empty when none is selected.
	/// </summary>
	public Color SelectedColor
	{
		get => selectedColor;
		set
		{
			selectedColor = value;
			Invalidate();
		}
	}

	/// <summary>
	/// Raised when the user picks a color.
	/// </summary>
	public event EventHandler SelectedColorChanged;

	/// <summary>
	/// Rounds up, so 25 colors in 5 columns give 5 rows, and a partly filled last row would still
	/// get a row.
	/// </summary>
	private int Rows => (PresetColors.Length + Columns - 1) / Columns;

	private Rectangle CellBounds(int index)
	{
		// Integer division leaves the remainder unused at the right and bottom: a width of 103
		// gives 20-pixel cells and 3 spare pixels, and points there hit no cell.
		int cellWidth = Width / Columns, cellHeight = Height / Rows;
		// Row-major order: index 7 lands in column 2 of row 1.
		return new Rectangle(index % Columns * cellWidth, index / Columns * cellHeight, cellWidth, cellHeight);
	}

	private int IndexAt(Point point)
	{
		for (int i = 0; i < PresetColors.Length; i++)
		{
			if (CellBounds(i).Contains(point))
				return i;
		}
		return -1;
	}

	protected override void OnMouseMove(MouseEventArgs e)
	{
		base.OnMouseMove(e);
		int index = IndexAt(e.Location);
		if (index != hoverIndex)
		{
			hoverIndex = index;
			Invalidate();
		}
	}

	protected override void OnMouseLeave(EventArgs e)
	{
		base.OnMouseLeave(e);
		hoverIndex = -1;
		Invalidate();
	}

	protected override void OnMouseClick(MouseEventArgs e)
	{
		base.OnMouseClick(e);
		int index = IndexAt(e.Location);
		// A click that is not the left button, or that falls outside every cell, leaves the
		// selection alone and raises nothing.
		if (e.Button != MouseButtons.Left || index < 0)
			return;
		// Goes through the property so the grid repaints; setting SelectedColor from code repaints
		// too but does not raise the event.
		SelectedColor = PresetColors[index];
		SelectedColorChanged?.Invoke(this, EventArgs.Empty);
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		for (int i = 0; i < PresetColors.Length; i++)
		{
			Rectangle cell = CellBounds(i);
			// The 3-pixel inset leaves a gap around the swatch for the 2-pixel outline drawn 1
			// pixel inside the cell.
			Rectangle swatch = Rectangle.Inflate(cell, -3, -3);
			using (SolidBrush brush = new SolidBrush(PresetColors[i]))
				e.Graphics.FillRectangle(brush, swatch);
			// Compares ARGB values, so a color with the same components matches even if it was
			// made differently; an empty SelectedColor marks no cell.
			bool selected = PresetColors[i].ToArgb() == selectedColor.ToArgb() && !selectedColor.IsEmpty;
			if (selected || i == hoverIndex)
			{
				// When a cell is both selected and hovered, the selection color wins.
				using (Pen pen = new Pen(selected ? SystemColors.Highlight : SystemColors.ControlDark, 2))
					e.Graphics.DrawRectangle(pen, Rectangle.Inflate(cell, -1, -1));
			}
		}
	}
}
