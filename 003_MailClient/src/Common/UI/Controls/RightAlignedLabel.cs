namespace MailClient.Common.UI.Controls;

public class RightAlignedLabel : System.Windows.Forms.Label
{
}
