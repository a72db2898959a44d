using MailClient.Common.UI.Controls.ControlToolStrip;

namespace MailClient.UI.Forms;

/// <summary>
/// An underlined tool bar button of the main window (the view switches of the calendar and the
/// task list); checked while its view is shown.
/// </summary>
public class ControlMainToolStripUnderlinedButton : ControlToolStripUnderlinedButton
{
}
