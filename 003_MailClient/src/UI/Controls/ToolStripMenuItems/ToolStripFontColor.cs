namespace MailClient.UI.Controls.ToolStripMenuItems;

public class ToolStripFontColor
{
}
