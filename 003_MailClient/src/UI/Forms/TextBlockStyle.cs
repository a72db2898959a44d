namespace MailClient.UI.Forms;

public enum TextBlockStyle
{
	RightClickOnly,
}
