using MailClient.Common.UI.Controls.ControlToolStrip.Colors;

namespace MailClient.Common.UI.Themes;

public class SerializableToolStripColors : IToolStripColors
{
}
