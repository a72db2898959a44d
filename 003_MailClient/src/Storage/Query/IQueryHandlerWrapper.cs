namespace MailClient.Storage.Query;

/// <summary>
/// The answers that the handlers of a query gave.
/// </summary>
public interface IQueryHandlerWrapper<T>
{
	IEnumerable<T> Handled { get; }
}
