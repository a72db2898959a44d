namespace MailClient.Common.UI.Controls.ControlScrollbar;

public class ControlScrollBar : System.Windows.Forms.ScrollBar
{
}
