namespace MailClient.Common.UI.Controls;

public class ControlLinkLabel : System.Windows.Forms.LinkLabel
{
}
