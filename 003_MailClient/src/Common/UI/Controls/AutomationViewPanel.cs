namespace MailClient.Common.UI.Controls;

public class AutomationViewPanel : System.Windows.Forms.Panel
{
}
