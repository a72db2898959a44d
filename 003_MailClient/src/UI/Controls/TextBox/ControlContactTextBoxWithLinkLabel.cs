namespace MailClient.UI.Controls.TextBox;

public class ControlContactTextBoxWithLinkLabel : System.Windows.Forms.TextBox
{

	private readonly System.Windows.Forms.LinkLabel linkLabel = new System.Windows.Forms.LinkLabel { AutoSize = true, Dock = System.Windows.Forms.DockStyle.Left };

	/// <summary>The text of the link shown at the start of the box (e.g. "To...").</summary>
	public string LinkLabelText
	{
		get => linkLabel.Text;
		set
		{
			linkLabel.Text = value;
			if (linkLabel.Parent == null)
				Controls.Add(linkLabel);
		}
	}
}
