namespace MailClient.Common.UI.Controls;

public class ContextMenuStripEx : System.Windows.Forms.ContextMenuStrip
{
}
