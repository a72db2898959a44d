namespace MailClient.UI.Forms;

public class LoadEventArgs : EventArgs
{
}
