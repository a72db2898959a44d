namespace MailClient.UI.Controls.TextBox;

public class ControlQuickSelectSuggestionTextBox : System.Windows.Forms.TextBox
{
}
