/*
 * Inverts one condition; Find<T> descends into it, so nested conditions stay discoverable.
 */
namespace MailClient.Storage.Query;

public class NotQuery : QueryCondition
{
	public NotQuery(QueryCondition condition)
	{
		Condition = condition;
	}

	public QueryCondition Condition { get; }

	public override bool Matches(object item) => !Condition.Matches(item);
}
