namespace MailClient.UI.Forms;

public class ControlLinkClickedEventArgs : EventArgs
{
}
