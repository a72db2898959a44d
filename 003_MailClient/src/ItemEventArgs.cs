namespace MailClient;

public class ItemEventArgs<T> : EventArgs
{
}
