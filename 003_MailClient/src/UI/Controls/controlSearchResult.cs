namespace MailClient.UI.Controls;

public class controlSearchResult : System.Windows.Forms.Control
{
}
