using MailClient.Storage.Query;

namespace MailClient.Storage.IM.Query;

/// <summary>
/// The item with a unique id.
/// </summary>
public class UniqueIdQuery<T> : FieldQuery<T>
{
	public UniqueIdQuery(T uniqueId)
		: base("UniqueId", uniqueId)
	{
	}
}
