namespace MailClient.UI.Controls.RightSpine;

public class ControlSidebarTab : System.Windows.Forms.DateTimePicker
{
}
