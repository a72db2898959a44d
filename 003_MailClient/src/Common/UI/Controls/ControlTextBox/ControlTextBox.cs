namespace MailClient.Common.UI.Controls.ControlTextBox;

public class ControlTextBox : System.Windows.Forms.TextBox
{
}
