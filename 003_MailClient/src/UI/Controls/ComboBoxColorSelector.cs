namespace MailClient.UI.Controls;

public class ComboBoxColorSelector : System.Windows.Forms.ComboBox
{
}
