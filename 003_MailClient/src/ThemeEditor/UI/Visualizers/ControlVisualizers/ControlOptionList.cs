namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

public class ControlOptionList
{
}
