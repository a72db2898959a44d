/*
 * Draws a thin vertical line in the item's fore colour to separate groups of tool strip items. The
 * line is centred across the item's width and kept inside the top and bottom padding.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls.ControlToolStrip;

/// <summary>
/// A vertical line between groups of tool strip items.
/// </summary>
public class ControlToolStripSeparator : ToolStripItem
{
	public ControlToolStripSeparator()
	{
		TabStop = false;
		ForeColor = SystemColors.ControlDark;
	}

	public override Size GetPreferredSize(Size proposedSize)
	{
		// The size is always 5 by 16 pixels plus the padding, whatever size is proposed.
		return new Size(Padding.Horizontal + 5, Padding.Vertical + 16);
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		int x = Width / 2;
		using (Pen pen = new Pen(ForeColor))
			e.Graphics.DrawLine(pen, x, Padding.Top + 2, x, Height - Padding.Bottom - 3);
	}
}
