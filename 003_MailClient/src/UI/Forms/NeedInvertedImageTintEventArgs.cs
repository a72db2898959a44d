using System.Drawing;

namespace MailClient.UI.Forms;

/// <summary>
/// A control asks which colour its pictures get on a dark background (null: none).
/// </summary>
public class NeedInvertedImageTintEventArgs : EventArgs
{
	public Color? InvertedImageTint { get; set; }
}
