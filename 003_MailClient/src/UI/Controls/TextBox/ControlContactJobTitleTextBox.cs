namespace MailClient.UI.Controls.TextBox;

public class ControlContactJobTitleTextBox : System.Windows.Forms.TextBox
{
}
