namespace MailClient.UI.Controls;

public class controlFocuslessButton : System.Windows.Forms.Control
{
}
