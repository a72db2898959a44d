namespace MailClient.Common.UI.Controls;

public class LabelEx : System.Windows.Forms.Label
{
}
