using System.Windows.Forms;

namespace MailClient.UI;

/// <summary>
/// A panel that scrolls its content vertically when it does not fit.
/// </summary>
public class ScrollPanel : System.Windows.Forms.Panel
{
	public ScrollPanel()
	{
		AutoScroll = true;
		SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
	}

	/// <summary>
	/// The width left for the content: the client width (without a shown scroll bar) less the
	/// padding.
	/// </summary>
	public int InnerWidth => Math.Max(0, ClientSize.Width - Padding.Horizontal);
}
