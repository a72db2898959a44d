namespace MailClient.UI.Controls.TextBox;

public class ControlLocationTextBox : System.Windows.Forms.TextBox
{
}
