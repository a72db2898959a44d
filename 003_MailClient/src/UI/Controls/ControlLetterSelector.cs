/*
 * Paints a column of 27 characters (Letters) from top to bottom, each given an equal share of the
 * control's height, highlights the one under the mouse, and raises LetterSelected with the
 * character clicked with the left button. Hover, leave and click all turn a point into a row
 * through IndexAt, which uses the same RowHeight as OnPaint, so hit tests match what is drawn.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Controls;

/// <summary>
/// The column of initials beside the contact list (#, A to Z): clicking a letter raises
/// LetterSelected so that the list can jump to the contacts with that initial.
/// </summary>
public class ControlLetterSelector : Control
{
	private const string Letters = "#ABCDEFGHIJKLMNOPQRSTUVWXYZ";

	/// <summary>
	/// -1 means no letter is highlighted.
	/// </summary>
	private int hoverIndex = -1;
	private Color hoverColor = SystemColors.Highlight;
	private Color hoverForeColor = SystemColors.HighlightText;
	private Color borderColor = SystemColors.ControlLight;

	public ControlLetterSelector()
	{
		SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		Width = 20;
	}

	public Color HoverColor { get => hoverColor; set { hoverColor = value; Invalidate(); } }

	public Color HoverForeColor { get => hoverForeColor; set { hoverForeColor = value; Invalidate(); } }

	public Color BorderColor { get => borderColor; set { borderColor = value; Invalidate(); } }

	/// <summary>
	/// Raised when a letter was clicked.
	/// </summary>
	public event EventHandler<LetterSelectorEventArgs>? LetterSelected;

	/// <summary>
	/// The height split evenly over the letters, never below 1 so that IndexAt never divides by
	/// zero; a height of 270 gives rows of 10.
	/// </summary>
	private float RowHeight => Math.Max(1f, (float)Height / Letters.Length);

	private int IndexAt(Point point)
	{
		if (!ClientRectangle.Contains(point))
			return -1;
		// Truncates y / RowHeight and caps it at the last letter; with rows of 10, y 25 gives
		// index 2, 'B'.
		return Math.Min(Letters.Length - 1, (int)(point.Y / RowHeight));
	}

	protected override void OnMouseMove(MouseEventArgs e)
	{
		base.OnMouseMove(e);
		int index = IndexAt(e.Location);
		// Repaints only when the pointer enters another row, not on every move.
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
		if (index >= 0 && e.Button == MouseButtons.Left)
			LetterSelected?.Invoke(this, new LetterSelectorEventArgs(Letters[index]));
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		e.Graphics.Clear(BackColor);
		float rowHeight = RowHeight;
		for (int i = 0; i < Letters.Length; i++)
		{
			// The top is truncated and the height rounded up, so fractional rows overlap by a
			// pixel instead of leaving gaps.
			var row = new Rectangle(0, (int)(i * rowHeight), Width, (int)Math.Ceiling(rowHeight));
			Color fore = ForeColor;
			if (i == hoverIndex)
			{
				using (var brush = new SolidBrush(hoverColor))
					e.Graphics.FillRectangle(brush, row);
				fore = hoverForeColor;
			}
			TextRenderer.DrawText(e.Graphics, Letters[i].ToString(), Font, row, fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
		}
		// The border is a single line along the left edge.
		using (var pen = new Pen(borderColor))
			e.Graphics.DrawLine(pen, 0, 0, 0, Height);
	}
}
