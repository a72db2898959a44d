namespace MailClient.UI.Controls;

public class ControlItemCardsWithImage : System.Windows.Forms.UserControl
{
}
