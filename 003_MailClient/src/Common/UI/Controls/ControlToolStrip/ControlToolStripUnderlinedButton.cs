using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls.ControlToolStrip;

/// <summary>
/// Tab-like tool strip button: no background, and an underline in the accent color while it is
/// checked (or hovered).
/// </summary>
public class ControlToolStripUnderlinedButton : ControlToolStripButton
{
	private Padding focusRingPadding = Padding.Empty;

	public ControlToolStripUnderlinedButton()
	{
		ToolStripStyle = true;
		ColorStyle = Colors.ColorStyle.Flat;
		Style = ButtonDisplayStyle.Text;
	}

	/// <summary>
	/// How far the focus ring stays inside the button's edges.
	/// </summary>
	public Padding FocusRingPadding
	{
		get => focusRingPadding;
		set { focusRingPadding = value; Invalidate(); }
	}

	protected override Color GetCurrentBackColor()
	{
		return BackColor;
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		bool focused = Focused && ShowFocusCues;
		base.OnPaint(e);
		bool hovered = (State & ButtonState.Hovered) != 0;
		if (Checked || hovered)
		{
			int thickness = Math.Max(2, Font.Height / 8);
			Color color = Checked ? SystemColors.Highlight : SystemColors.ControlDark;
			using (SolidBrush brush = new SolidBrush(color))
				e.Graphics.FillRectangle(brush, 0, Height - thickness, Width, thickness);
		}
		if (focused)
		{
			Rectangle ring = new Rectangle(focusRingPadding.Left, focusRingPadding.Top,
				Width - focusRingPadding.Horizontal - 1, Height - focusRingPadding.Vertical - 1);
			ControlPaint.DrawFocusRectangle(e.Graphics, ring);
		}
	}
}
