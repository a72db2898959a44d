namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

public class ControlExpandablePanelAutodiscover : System.Windows.Forms.Panel
{
}
