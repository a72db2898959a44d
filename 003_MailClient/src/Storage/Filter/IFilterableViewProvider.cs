namespace MailClient.Storage.Filter;

public interface IFilterableViewProvider
{
}
