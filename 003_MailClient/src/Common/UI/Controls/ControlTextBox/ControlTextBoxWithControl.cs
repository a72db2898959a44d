namespace MailClient.Common.UI.Controls.ControlTextBox;

public class ControlTextBoxWithControl : System.Windows.Forms.TextBox
{
}
