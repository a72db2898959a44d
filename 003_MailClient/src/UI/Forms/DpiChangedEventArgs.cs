namespace MailClient.UI.Forms;

public class DpiChangedEventArgs : EventArgs
{
}
