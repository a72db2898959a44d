namespace MailClient.UI.Controls;

public class BorderPanel : System.Windows.Forms.Panel
{
}
