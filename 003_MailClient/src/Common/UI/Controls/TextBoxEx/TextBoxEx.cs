using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls.TextBoxEx;

/// <summary>
/// A text box that shows a greyed hint while it is empty.
/// </summary>
public class TextBoxEx : System.Windows.Forms.TextBox
{
	private const int WM_PAINT = 0x000F;

	private string placeholderText = string.Empty;

	/// <summary>
	/// The hint shown while the box is empty.
	/// </summary>
	[DefaultValue("")]
	[Localizable(true)]
	public string PlaceholderText
	{
		get => placeholderText;
		set
		{
			placeholderText = value ?? string.Empty;
			Invalidate();
		}
	}

	protected override void WndProc(ref System.Windows.Forms.Message m)
	{
		base.WndProc(ref m);
		if (m.Msg == WM_PAINT && TextLength == 0 && placeholderText.Length > 0 && IsHandleCreated)
		{
			using Graphics graphics = CreateGraphics();
			TextRenderer.DrawText(graphics, placeholderText, Font, ClientRectangle, SystemColors.GrayText, BackColor, TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
		}
	}

	protected override void OnTextChanged(EventArgs e)
	{
		base.OnTextChanged(e);
		if (TextLength <= 1)
			Invalidate();
	}
}
