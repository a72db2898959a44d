namespace MailClient.UI.Forms;

public class ToolStripPair
{
}
