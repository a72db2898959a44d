namespace MailClient.Storage.Query;

public class FieldQuery<T>
{
}
