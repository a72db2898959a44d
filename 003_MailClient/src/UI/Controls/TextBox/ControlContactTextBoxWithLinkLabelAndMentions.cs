namespace MailClient.UI.Controls.TextBox;

public class ControlContactTextBoxWithLinkLabelAndMentions : System.Windows.Forms.TextBox
{
}
