/*
 * Draws a check box as an on/off switch: a rounded track with a round white knob, and the text on
 * the side away from the switch. The control paints itself double-buffered and redraws fully on
 * each resize, so no stale pixels are left behind. The knob sits at the right end of the track
 * when checked and at the left otherwise, and the track color shows disabled, on or off.
 * GetPreferredSize and OnPaint both take the switch size from the font height, so changing the
 * font resizes the switch and the preferred size together.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls.ControlButtons;

/// <summary>
/// On/off switch: a check box drawn as a sliding toggle, with its text on the other side.
/// </summary>
public class ControlToggle : CheckBox
{
	private LeftRightAlignment glyphAlignment = LeftRightAlignment.Left;

	public ControlToggle()
	{
		SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
	}

	/// <summary>
	/// Which side of the text the switch is on.
	/// </summary>
	[DefaultValue(LeftRightAlignment.Left)]
	public LeftRightAlignment GlyphAlignment
	{
		get => glyphAlignment;
		set
		{
			glyphAlignment = value;
			Invalidate();
		}
	}

	/// <summary>
	/// The switch is twice as wide as it is tall. For example, a font height of 16 gives a 32×16
	/// glyph.
	/// </summary>
	private Size GlyphSize => new Size(Font.Height * 2, Font.Height);

	public override Size GetPreferredSize(Size proposedSize)
	{
		Size text = string.IsNullOrEmpty(Text) ? Size.Empty : TextRenderer.MeasureText(Text, Font);
		Size glyph = GlyphSize;
		// Width is the glyph, plus a 4-pixel gap and the text width when there is text, plus the
		// horizontal padding. For example, glyph 32, text 50 and padding 0 give 86.
		return new Size(glyph.Width + (text.Width > 0 ? 4 + text.Width : 0) + Padding.Horizontal, Math.Max(glyph.Height, text.Height) + Padding.Vertical);
	}

	protected override void OnPaint(PaintEventArgs pevent)
	{
		Graphics g = pevent.Graphics;
		// The background is filled with the parent's back color so the corners around the rounded
		// track blend with what lies behind the control.
		using (SolidBrush back = new SolidBrush(Parent?.BackColor ?? BackColor))
			g.FillRectangle(back, ClientRectangle);
		g.SmoothingMode = SmoothingMode.AntiAlias;

		Size glyph = GlyphSize;
		int y = (Height - glyph.Height) / 2;
		int x = glyphAlignment == LeftRightAlignment.Left ? Padding.Left : Width - Padding.Right - glyph.Width;
		Rectangle track = new Rectangle(x, y, glyph.Width - 1, glyph.Height - 1);
		Color trackColor = !Enabled ? SystemColors.ControlLight : Checked ? SystemColors.Highlight : SystemColors.ControlDark;
		using (GraphicsPath path = new GraphicsPath())
		{
			// One half-circle arc at each end of the track, joined by CloseFigure, forms the pill
			// shape.
			path.AddArc(track.X, track.Y, track.Height, track.Height, 90, 180);
			path.AddArc(track.Right - track.Height, track.Y, track.Height, track.Height, 270, 180);
			path.CloseFigure();
			using (SolidBrush brush = new SolidBrush(trackColor))
				g.FillPath(brush, path);
		}
		int knob = track.Height - 4;
		// The knob is inset 2 pixels inside the track; when checked, it is placed against the
		// right end.
		int knobX = Checked ? track.Right - 2 - knob : track.X + 2;
		g.FillEllipse(Brushes.White, knobX, track.Y + 2, knob, knob);

		if (!string.IsNullOrEmpty(Text))
		{
			Rectangle textRect = glyphAlignment == LeftRightAlignment.Left
				? new Rectangle(track.Right + 4, 0, Math.Max(0, Width - track.Right - 4 - Padding.Right), Height)
				: new Rectangle(Padding.Left, 0, Math.Max(0, track.X - 4 - Padding.Left), Height);
			TextRenderer.DrawText(g, Text, Font, textRect, Enabled ? ForeColor : SystemColors.GrayText,
				TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | (glyphAlignment == LeftRightAlignment.Left ? TextFormatFlags.Left : TextFormatFlags.Right));
		}
		if (Focused && ShowFocusCues)
			ControlPaint.DrawFocusRectangle(g, ClientRectangle);
	}
}
