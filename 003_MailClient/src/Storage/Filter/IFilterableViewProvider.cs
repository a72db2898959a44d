using MailClient.Storage.Application;
using MailClient.Storage.Query;

namespace MailClient.Storage.Filter;

/// <summary>
/// A view provider that can be narrowed by a query.
/// </summary>
public interface IFilterableViewProvider : IViewProvider
{
	IViewProvider CreateFilteredViewProvider(QueryCondition query);
}
