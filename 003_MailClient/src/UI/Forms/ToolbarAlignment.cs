namespace MailClient.UI.Forms;

public enum ToolbarAlignment
{
	Left,
}
