namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

public static class MailItemProvider
{
}
