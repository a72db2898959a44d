using System.Drawing;
using MailClient.Common.UI;

namespace MailClient.UI.Forms;

/// <summary>
/// The application's borderless form with the tool bar under the caption.
/// </summary>
public class BorderlessBaseFormWithToolbar : MailClient.Common.UI.Forms.BorderlessFormWithToolbar
{
	/// <summary>A length in pixels at 96 DPI, scaled to the form's DPI.</summary>
	public int Scale(int value) => ScaleUtils.Scale(this, value);

	/// <summary>A size in pixels at 96 DPI, scaled to the form's DPI.</summary>
	public Size Scale(Size size) => ScaleUtils.Scale(this, size);
}
