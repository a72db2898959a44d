namespace MailClient.UI.Forms;

public enum ToolStripAlignment
{
	Center,
	Left,
}
