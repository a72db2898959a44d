namespace MailClient.Common.UI.Controls.ControlTreeView;

public class ControlTreeView : System.Windows.Forms.TreeView
{
}
