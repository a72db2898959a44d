namespace MailClient.UI.Controls;

public class controlMessagesContainer : System.Windows.Forms.Control
{
}
