using MailClient.Storage.Query;

namespace MailClient.Storage.IM.Query;

/// <summary>
/// Chat messages of a thread.
/// </summary>
public class ThreadQuery : QueryCondition
{
	public ThreadQuery(string thread)
	{
		Thread = thread;
	}

	public string Thread { get; }

	public override bool Matches(object item) => Equals(GetItemValue(item, "Thread"), Thread);
}
