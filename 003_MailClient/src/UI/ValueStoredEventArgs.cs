namespace MailClient.UI;

public class ValueStoredEventArgs : EventArgs
{
}
