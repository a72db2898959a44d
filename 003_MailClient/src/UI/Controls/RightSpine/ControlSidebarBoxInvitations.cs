namespace MailClient.UI.Controls.RightSpine;

public class ControlSidebarBoxInvitations : System.Windows.Forms.Control
{
}
