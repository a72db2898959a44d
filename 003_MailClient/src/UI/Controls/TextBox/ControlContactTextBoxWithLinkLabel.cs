namespace MailClient.UI.Controls.TextBox;

public class ControlContactTextBoxWithLinkLabel : System.Windows.Forms.TextBox
{
}
