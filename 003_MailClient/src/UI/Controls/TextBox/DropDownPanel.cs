using System.Windows.Forms;

namespace MailClient.UI.Controls.TextBox;

/// <summary>
/// The content of a drop-down: one control (a suggestion list) in a panel that takes its size
/// and draws the border around it.
/// </summary>
public class DropDownPanel : UserControl
{
	private readonly Control content;

	public DropDownPanel(Control content)
	{
		this.content = content;
		Padding = Padding.Empty;
		Margin = Padding.Empty;
		Controls.Add(content);
		content.Location = System.Drawing.Point.Empty;
		content.SizeChanged += (sender, e) => FitToContent();
		FitToContent();
	}

	/// <summary>
	/// A border set later takes client space: the panel grows to keep the content whole.
	/// </summary>
	protected override void OnClientSizeChanged(EventArgs e)
	{
		base.OnClientSizeChanged(e);
		if (content != null && ClientSize != content.Size)
		{
			FitToContent();
		}
	}

	/// <summary>
	/// Sizes the panel to the content and the border.
	/// </summary>
	private void FitToContent()
	{
		ClientSize = content.Size;
	}
}
