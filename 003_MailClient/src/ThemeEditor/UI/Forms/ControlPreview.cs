namespace MailClient.ThemeEditor.UI.Forms;

public class ControlPreview
{
}
