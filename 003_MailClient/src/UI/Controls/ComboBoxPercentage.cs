namespace MailClient.UI.Controls;

public class ComboBoxPercentage : System.Windows.Forms.ComboBox
{
}
