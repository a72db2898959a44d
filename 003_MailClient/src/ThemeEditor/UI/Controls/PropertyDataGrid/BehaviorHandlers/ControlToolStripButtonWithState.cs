namespace MailClient.ThemeEditor.UI.Controls.PropertyDataGrid.BehaviorHandlers;

public class ControlToolStripButtonWithState : System.Windows.Forms.ToolStripButton
{
}
