namespace MailClient.UI;

public class SlimSplitter : System.Windows.Forms.Splitter
{
}
