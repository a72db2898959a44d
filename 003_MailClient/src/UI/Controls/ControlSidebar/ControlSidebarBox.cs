namespace MailClient.UI.Controls.ControlSidebar;

public class ControlSidebarBox : System.Windows.Forms.DataGridView
{
}
