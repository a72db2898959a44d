namespace MailClient.UI.Controls;

public class ControlChooseAvatar : System.Windows.Forms.Control
{
}
