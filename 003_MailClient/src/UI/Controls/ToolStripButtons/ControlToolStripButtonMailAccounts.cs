namespace MailClient.UI.Controls.ToolStripButtons;

public class ControlToolStripButtonMailAccounts : System.Windows.Forms.ToolStripButton
{
}
