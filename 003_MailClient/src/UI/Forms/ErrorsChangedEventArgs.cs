namespace MailClient.UI.Forms;

public class ErrorsChangedEventArgs : EventArgs
{
}
