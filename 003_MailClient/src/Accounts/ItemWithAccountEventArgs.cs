namespace MailClient.Accounts;

public class ItemWithAccountEventArgs<T> : EventArgs
{
}
