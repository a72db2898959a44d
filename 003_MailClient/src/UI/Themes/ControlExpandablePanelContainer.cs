namespace MailClient.UI.Themes;

public class ControlExpandablePanelContainer : System.Windows.Forms.Panel
{
}
