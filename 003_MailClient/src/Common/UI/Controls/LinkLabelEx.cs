namespace MailClient.Common.UI.Controls;

public class LinkLabelEx : System.Windows.Forms.LinkLabel
{
}
