/*
 * Shows a square color swatch with the control's text to its right, and raises Clicked on a left
 * click or on Space or Enter while it has focus. When highlighted, the background is filled with
 * the selection color; when hovered, it is filled with a lighter color. An empty or fully
 * transparent color is drawn as a white square crossed by a red diagonal, which marks "no color".
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// A clickable color swatch with its text beside it; Color.Empty shows a crossed swatch
/// ("no color"). Highlighted marks it as the current choice.
/// </summary>
[DefaultEvent("Clicked")]
public class ControlColorSelect : Control
{
	private Color color = Color.Empty;
	private bool highlighted;
	private bool hovered;

	public ControlColorSelect()
	{
		SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
		Cursor = Cursors.Hand;
	}

	public Color Color
	{
		get => color;
		set { color = value; Invalidate(); }
	}

	[DefaultValue(false)]
	public bool Highlighted
	{
		get => highlighted;
		set { highlighted = value; Invalidate(); }
	}

	public event EventHandler Clicked;

	protected override void OnMouseEnter(EventArgs e) { base.OnMouseEnter(e); hovered = true; Invalidate(); }

	protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); hovered = false; Invalidate(); }

	protected override void OnMouseClick(MouseEventArgs e)
	{
		base.OnMouseClick(e);
		if (e.Button == MouseButtons.Left)
			Clicked?.Invoke(this, EventArgs.Empty);
	}

	protected override bool ProcessDialogKey(Keys keyData)
	{
		// Space and Enter raise Clicked and return true, so the key counts as handled and the base
		// dialog-key processing does not act on it as well.
		if (keyData == Keys.Space || keyData == Keys.Enter)
		{
			Clicked?.Invoke(this, EventArgs.Empty);
			return true;
		}
		return base.ProcessDialogKey(keyData);
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		Graphics g = e.Graphics;
		if (highlighted || hovered)
		{
			using (SolidBrush brush = new SolidBrush(highlighted ? SystemColors.Highlight : SystemColors.ControlLight))
				g.FillRectangle(brush, ClientRectangle);
		}
		// The swatch is square and leaves 3 pixels above and below it, with a minimum size of 4.
		// For example, a height of 20 gives a 14-pixel swatch at y 3.
		int size = Math.Max(4, Height - 6);
		Rectangle swatch = new Rectangle(3, (Height - size) / 2, size, size);
		// An alpha of 0 also counts as no color, because filling with it would draw nothing.
		if (color.IsEmpty || color.A == 0)
		{
			g.FillRectangle(Brushes.White, swatch);
			using (Pen red = new Pen(Color.Red, 1.5f))
				g.DrawLine(red, swatch.Left, swatch.Bottom, swatch.Right, swatch.Top);
		}
		else
		{
			using (SolidBrush brush = new SolidBrush(color))
				g.FillRectangle(brush, swatch);
		}
		g.DrawRectangle(SystemPens.ControlDark, swatch);
		if (!string.IsNullOrEmpty(Text))
		{
			Rectangle textRect = new Rectangle(swatch.Right + 6, 0, Math.Max(0, Width - swatch.Right - 6), Height);
			// On the highlight background, the text uses the highlight text color so it stays
			// readable.
			TextRenderer.DrawText(g, Text, Font, textRect, highlighted ? SystemColors.HighlightText : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
		}
		if (Focused && ShowFocusCues)
			ControlPaint.DrawFocusRectangle(g, ClientRectangle);
	}
}
