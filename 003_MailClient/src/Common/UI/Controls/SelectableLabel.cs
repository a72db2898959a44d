namespace MailClient.Common.UI.Controls;

public class SelectableLabel : System.Windows.Forms.Label
{
}
