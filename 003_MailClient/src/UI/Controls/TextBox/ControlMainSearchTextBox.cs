namespace MailClient.UI.Controls.TextBox;

public class ControlMainSearchTextBox : System.Windows.Forms.TextBox
{
}
