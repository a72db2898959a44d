namespace MailClient.Protocols;

public class CultureChangedEventArgs : EventArgs
{
}
