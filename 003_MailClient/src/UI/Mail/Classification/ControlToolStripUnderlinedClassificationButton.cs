namespace MailClient.UI.Mail.Classification;

public class ControlToolStripUnderlinedClassificationButton : System.Windows.Forms.ToolStrip
{

	/// <summary>The name of the classification the button shows.</summary>
	public string Title
	{
		get => Text;
		set => Text = value;
	}
}
