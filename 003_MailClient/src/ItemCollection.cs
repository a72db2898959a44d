namespace MailClient;

public class ItemCollection<T1, T2>
{
}
