using MailClient.Storage.Query;
using MailClient.Common.UI;

namespace MailClient.Storage.IM.Query;

/// <summary>
/// Chat messages with one contact (of a chat type).
/// </summary>
public class UserQuery : QueryCondition
{
	public UserQuery(IMType? imType, ulong contactOid)
	{
		IMType = imType;
		ContactOid = contactOid;
	}

	public IMType? IMType { get; }

	public ulong ContactOid { get; }

	public override bool Matches(object item) => GetItemValue(item, "ContactId") is ulong oid && oid == ContactOid && (IMType == null || Equals(GetItemValue(item, "IMType"), IMType));
}
