namespace MailClient.UI.Controls.TextBox;

public enum TextChangeType
{
	None,
}
