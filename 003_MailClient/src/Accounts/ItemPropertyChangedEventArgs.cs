namespace MailClient.Accounts;

public class ItemPropertyChangedEventArgs<T> : EventArgs
{
}
