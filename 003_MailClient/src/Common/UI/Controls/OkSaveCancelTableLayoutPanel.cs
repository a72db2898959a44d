namespace MailClient.Common.UI.Controls;

public class OkSaveCancelTableLayoutPanel : System.Windows.Forms.TableLayoutPanel
{
}
