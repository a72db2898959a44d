namespace MailClient.Common.UI.Controls;

public class PreferredSizeUserControl : System.Windows.Forms.UserControl
{
}
