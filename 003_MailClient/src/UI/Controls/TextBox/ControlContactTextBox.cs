namespace MailClient.UI.Controls.TextBox;

public class ControlContactTextBox : System.Windows.Forms.TextBox
{
}
