namespace MailClient.Common.UI.Controls.ControlScrollbar;

public class ControlVScrollBar : System.Windows.Forms.ScrollBar
{
}
