namespace MailClient.UI.Controls.TextBox;

public class ControlAttendeeTextBox : System.Windows.Forms.TextBox
{
}
