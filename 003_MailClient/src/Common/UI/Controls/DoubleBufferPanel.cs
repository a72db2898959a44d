using System.Windows.Forms;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// Panel painted through a back buffer, so custom painting does not flicker.
/// </summary>
public class DoubleBufferPanel : Panel
{
	public DoubleBufferPanel()
	{
		SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
	}
}
