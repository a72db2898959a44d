namespace MailClient.UI.Controls;

public class ToolStripMenuItemWithControl
{
}
