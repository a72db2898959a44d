namespace MailClient.UI.Controls.TextBox;

public class ControlContactTextBoxWithLinkLabel : ControlContactTextBox
{

	private readonly MailClient.Common.UI.Controls.ControlLinkLabel.ControlLinkLabel linkLabel = new MailClient.Common.UI.Controls.ControlLinkLabel.ControlLinkLabel { AutoSize = true };

	public ControlContactTextBoxWithLinkLabel()
	{
		ContainedControl = linkLabel;
	}

	/// <summary>The text of the link shown at the start of the box (e.g. "To..."); the link is the box's contained control.</summary>
	public string LinkLabelText
	{
		get => linkLabel.Text;
		set
		{
			linkLabel.Text = value;
		}
	}
}
