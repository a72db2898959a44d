using MailClient.Storage.Query;

namespace MailClient.Storage.Schedule.Query;

/// <summary>
/// Items due (ending) before a local time.
/// </summary>
public class DueBeforeQuery : QueryCondition
{
	public DueBeforeQuery(DateTime endLocal)
	{
		EndLocal = endLocal;
	}

	public DateTime EndLocal { get; }

	public override bool Matches(object item) => GetFieldValue(item, nameof(EndLocal)) is DateTime end && end < EndLocal;
}
