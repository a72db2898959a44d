namespace MailClient.Common.UI.Controls;

public class SplitterEx : System.Windows.Forms.Splitter
{
}
