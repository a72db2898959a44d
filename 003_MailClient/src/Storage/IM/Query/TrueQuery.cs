using MailClient.Storage.Query;

namespace MailClient.Storage.IM.Query;

/// <summary>
/// All items.
/// </summary>
public class TrueQuery : QueryCondition
{

	public override bool Matches(object item) => true;
}
