using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Controls;

/// <summary>
/// A skinned button that grows with its text (the notification windows' buttons).
/// </summary>
public class ControlButtonAutoSize : controlButton
{
	public ControlButtonAutoSize()
	{
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;
	}

	public override Size GetPreferredSize(Size proposedSize)
	{
		Size text = TextRenderer.MeasureText(Text, Font);
		return new Size(text.Width + Padding.Horizontal + 2 * BackgroundImageCornerPixels + 16, Math.Max(text.Height + Padding.Vertical + 8, MinimumSize.Height));
	}
}
