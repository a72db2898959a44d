namespace MailClient.Common.UI.Controls;

public class AutomationViewUserControl : System.Windows.Forms.UserControl
{
}
