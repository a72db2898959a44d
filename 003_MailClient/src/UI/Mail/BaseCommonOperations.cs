using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Mail;

/// <summary>
/// Operations on mails that need no user interface.
/// </summary>
public static class BaseCommonOperations
{
	/// <summary>
	/// Whether any of the mails has attachments.
	/// </summary>
	public static bool HasAttachments(object? owner, IEnumerable<MailItem> mails)
	{
		return mails.Any(m => m.HasAttachments);
	}

	/// <summary>
	/// Sets when the mail waiting in the outbox is sent (UTC).
	/// </summary>
	public static void ChangeSendDateTime(MailItem mail, DateTime sendAfterUtc)
	{
		mail.UpdateSendAfter(sendAfterUtc);
		mail.Save();
	}
}
