namespace MailClient.UI.Controls;

public class ControlInformationBar : System.Windows.Forms.Control
{
}
