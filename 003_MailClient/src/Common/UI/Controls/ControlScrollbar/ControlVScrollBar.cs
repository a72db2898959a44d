namespace MailClient.Common.UI.Controls.ControlScrollbar;

/// <summary>
/// The vertical themed scroll bar.
/// </summary>
public class ControlVScrollBar : ControlScrollBar
{
}
