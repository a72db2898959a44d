namespace MailClient.UI;

public class ScrollPanel : System.Windows.Forms.Panel
{
}
