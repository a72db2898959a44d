using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// Field label that sits right-aligned against the field it names.
/// </summary>
public class RightAlignedLabel : Label
{
	/// <summary>
	/// Anchors the label to the right of its cell and right-aligns its text, keeping the
	/// vertical alignment.
	/// </summary>
	public void AlignLabelRight()
	{
		Anchor = (Anchor & ~AnchorStyles.Left) | AnchorStyles.Right;
		TextAlign = TextAlign switch
		{
			ContentAlignment.TopLeft or ContentAlignment.TopCenter or ContentAlignment.TopRight => ContentAlignment.TopRight,
			ContentAlignment.BottomLeft or ContentAlignment.BottomCenter or ContentAlignment.BottomRight => ContentAlignment.BottomRight,
			_ => ContentAlignment.MiddleRight,
		};
	}
}
