namespace MailClient.Common.UI.Controls.ControlToolStrip;

public class ToolStripItemGroup
{
}
