namespace MailClient.ThemeEditor.UI.Controls;

public class ControlToolStripUnderlinedButtonWithState : System.Windows.Forms.ToolStrip
{
}
