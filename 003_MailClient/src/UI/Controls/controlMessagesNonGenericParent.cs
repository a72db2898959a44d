namespace MailClient.UI.Controls;

public class controlMessagesNonGenericParent : System.Windows.Forms.Control
{
}
