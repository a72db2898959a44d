namespace MailClient.ThemeEditor.UI.Controls.GlobalVisualizer;

public interface IGlobalVisualizerControl
{
}
