namespace MailClient.Common.UI.Controls.TextBoxEx;

public class TextBoxEx : System.Windows.Forms.TextBox
{
}
