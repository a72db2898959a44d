namespace MailClient.UI.Controls;

public class ControlChannelMembersDataGrid : System.Windows.Forms.Control
{
}
