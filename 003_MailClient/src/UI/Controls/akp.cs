namespace MailClient.UI.Controls;

public class akp : System.Windows.Forms.Control
{
}
