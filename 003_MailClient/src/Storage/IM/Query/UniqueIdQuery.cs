namespace MailClient.Storage.IM.Query;

public class UniqueIdQuery<T>
{
}
