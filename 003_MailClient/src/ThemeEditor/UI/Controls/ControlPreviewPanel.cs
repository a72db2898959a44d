namespace MailClient.ThemeEditor.UI.Controls;

public class ControlPreviewPanel : System.Windows.Forms.Panel
{
}
