namespace MailClient.UI.Controls.TextBox;

public class ControlSpellCheckTextBoxWithVariable : System.Windows.Forms.TextBox
{
}
