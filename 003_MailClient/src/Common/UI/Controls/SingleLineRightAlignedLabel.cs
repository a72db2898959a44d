using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// Right-aligned field label that never wraps: text that does not fit ends with an ellipsis.
/// </summary>
public class SingleLineRightAlignedLabel : RightAlignedLabel
{
	public SingleLineRightAlignedLabel()
	{
		AutoEllipsis = true;
	}

	public override Size GetPreferredSize(Size proposedSize)
	{
		// Measured without a width limit, so the preferred size is always one line.
		Size size = TextRenderer.MeasureText(Text, Font, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.SingleLine | (UseMnemonic ? 0 : TextFormatFlags.NoPrefix));
		return new Size(size.Width + Padding.Horizontal, size.Height + Padding.Vertical);
	}
}
