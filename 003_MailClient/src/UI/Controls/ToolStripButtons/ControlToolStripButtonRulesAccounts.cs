namespace MailClient.UI.Controls.ToolStripButtons;

public class ControlToolStripButtonRulesAccounts : System.Windows.Forms.ToolStripButton
{
}
