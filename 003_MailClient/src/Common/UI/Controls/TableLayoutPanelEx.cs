namespace MailClient.Common.UI.Controls;

public class TableLayoutPanelEx : System.Windows.Forms.TableLayoutPanel
{
}
