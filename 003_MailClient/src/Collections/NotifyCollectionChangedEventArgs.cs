namespace MailClient.Collections;

public class NotifyCollectionChangedEventArgs<T> : EventArgs
{
}
