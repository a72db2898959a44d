namespace MailClient.UI.Controls;

public class ControlProgressBar : System.Windows.Forms.ProgressBar
{
}
