namespace MailClient.Common.UI.Controls;

public class SingleLineLinkLabel : System.Windows.Forms.LinkLabel
{
}
