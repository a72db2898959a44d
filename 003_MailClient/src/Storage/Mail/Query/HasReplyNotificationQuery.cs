using MailClient.Storage.Query;

namespace MailClient.Storage.Mail.Query;

/// <summary>
/// Mails watched for a reply.
/// </summary>
public class HasReplyNotificationQuery : QueryCondition
{
	public HasReplyNotificationQuery()
	{
	}

	public override bool Matches(object item) => GetItemValue(item, "NotifyWhenReplied") != null || GetItemValue(item, "NotifyWhenNotReplied") != null;
}
