namespace MailClient.ThemeEditor.UI.Visualizers;

public class ControlEnterScreenshot
{
}
