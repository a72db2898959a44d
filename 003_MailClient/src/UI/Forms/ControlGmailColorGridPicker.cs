/*
 * Paints a fixed palette as an eight-column grid, sized from the control's current bounds. It
 * tracks the cell under the pointer and selects that cell's colour on a left click. CellBounds is
 * the only place the cell geometry is computed, and both IndexAt and OnPaint go through it, so a
 * resize moves hit-testing and drawing together. Hover and selection live in hoverIndex and
 * selectedColor, and every change to either invalidates the control.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// Grid of the 64 label background colours Gmail accepts (a row of greys, then seven rows of the
/// same hues from saturated to dark); clicking a cell selects its colour.
/// </summary>
[DefaultEvent("SelectedColorChanged")]
public class ControlGmailColorGridPicker : Control
{
	private static readonly int[] PaletteRgb =
	{
		0x000000, 0x434343, 0x666666, 0x999999, 0xcccccc, 0xefefef, 0xf3f3f3, 0xffffff,
		0xfb4c2f, 0xffad47, 0xfad165, 0x16a766, 0x43d692, 0x4a86e8, 0xa479e2, 0xf691b3,
		0xf6c5be, 0xffe6c7, 0xfef1d1, 0xb9e4d0, 0xc6f3de, 0xc9daf8, 0xe4d7f5, 0xfcdee8,
		0xefa093, 0xffd6a2, 0xfce8b3, 0x89d3b2, 0xa0eac9, 0xa4c2f4, 0xd0bcf1, 0xfbc8d9,
		0xe66550, 0xffbc6b, 0xfcda83, 0x44b984, 0x68dfa9, 0x6d9eeb, 0xb694e8, 0xf7a7c0,
		0xcc3a21, 0xeaa041, 0xf2c960, 0x149e60, 0x3dc789, 0x3c78d8, 0x8e63ce, 0xe07798,
		0xac2b16, 0xcf8933, 0xd5ae49, 0x0b804b, 0x2a9c68, 0x285bac, 0x653e9b, 0xb65775,
		0x822111, 0xa46a21, 0xaa8831, 0x076239, 0x1a764d, 0x1c4587, 0x41236d, 0x83334c,
	};

	/// <summary>
	/// ORing in 0xff000000 gives each RGB entry full alpha; unchecked lets that constant, which is
	/// above int.MaxValue, convert to a negative int.
	/// </summary>
	private static readonly Color[] PresetColors = Array.ConvertAll(PaletteRgb, rgb => Color.FromArgb(unchecked((int)0xff000000) | rgb));

	private const int Columns = 8;
	private const int DefaultCellSize = 22;

	private Color selectedColor = Color.Empty;
	private int hoverIndex = -1;

	public ControlGmailColorGridPicker()
	{
		SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		Cursor = Cursors.Hand;
		// With 64 colours Rows is 8, so the default size is 176 by 176 pixels.
		Size = new Size(Columns * DefaultCellSize, Rows * DefaultCellSize);
	}

	/// <summary>
	/// The selected colour; Color.Empty when none is selected. A colour not in the palette
	/// selects no cell.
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

	/// <summary>Raised when the user picks a colour.</summary>
	public event EventHandler SelectedColorChanged;

	/// <summary>
	/// Rounds up so that a partial last row still counts: (64 + 7) / 8 = 8.
	/// </summary>
	private static int Rows => (PresetColors.Length + Columns - 1) / Columns;

	public override Size GetPreferredSize(Size proposedSize)
	{
		return new Size(Columns * DefaultCellSize, Rows * DefaultCellSize);
	}

	private Rectangle CellBounds(int index)
	{
		// Integer division drops the remainder: a 180-pixel-wide control gets 22-pixel cells and
		// an unused 4-pixel strip on the right.
		int cellWidth = Math.Max(1, Width / Columns), cellHeight = Math.Max(1, Height / Rows);
		// Index 10 lies in column 2, row 1, so with 22-pixel cells it starts at (44, 22).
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
		// Repaints only when the pointer moves into another cell or off the grid.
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
		// A click outside every cell, such as on the leftover strip, gives -1 and is ignored, as
		// is any button other than the left.
		if (e.Button != MouseButtons.Left || index < 0)
			return;
		SelectedColor = PresetColors[index];
		// The event comes only from a click; setting SelectedColor in code raises nothing.
		SelectedColorChanged?.Invoke(this, EventArgs.Empty);
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		for (int i = 0; i < PresetColors.Length; i++)
		{
			Rectangle cell = CellBounds(i);
			Rectangle swatch = Rectangle.Inflate(cell, -3, -3);
			using (var brush = new SolidBrush(PresetColors[i]))
				e.Graphics.FillRectangle(brush, swatch);
			// Light swatches get a thin outline so they stand out against the background.
			if (PresetColors[i].GetBrightness() > 0.9f)
			{
				using (var outline = new Pen(SystemColors.ControlDark))
					e.Graphics.DrawRectangle(outline, swatch.X, swatch.Y, swatch.Width - 1, swatch.Height - 1);
			}
			// Colours are compared by ARGB value because Color equality also weighs how the colour
			// was made; a colour with a different alpha matches no cell.
			bool selected = !selectedColor.IsEmpty && PresetColors[i].ToArgb() == selectedColor.ToArgb();
			if (selected || i == hoverIndex)
			{
				using (var pen = new Pen(selected ? SystemColors.Highlight : SystemColors.ControlDark, 2))
					e.Graphics.DrawRectangle(pen, Rectangle.Inflate(cell, -1, -1));
			}
		}
	}
}
