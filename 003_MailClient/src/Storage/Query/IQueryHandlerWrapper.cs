namespace MailClient.Storage.Query;

public interface IQueryHandlerWrapper<T>
{
}
