namespace MailClient.ThemeEditor.UI.Forms;

public class ThemeNeededEventArgs : EventArgs
{
}
