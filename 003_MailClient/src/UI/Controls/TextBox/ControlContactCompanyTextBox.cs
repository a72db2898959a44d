namespace MailClient.UI.Controls.TextBox;

public class ControlContactCompanyTextBox : System.Windows.Forms.TextBox
{
}
