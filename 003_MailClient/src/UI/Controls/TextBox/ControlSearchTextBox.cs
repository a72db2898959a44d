namespace MailClient.UI.Controls.TextBox;

public class ControlSearchTextBox : System.Windows.Forms.TextBox
{
}
