namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

public class ControlExpandablePanelOptions : System.Windows.Forms.Panel
{
}
