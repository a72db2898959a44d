namespace MailClient.Mail;

/// <summary>
/// What is done when a mail asks for a read receipt (Disposition-Notification-To); the values
/// are those of the ReturningRequestMode setting.
/// </summary>
public enum ReadReceiptMode
{
	/// <summary>Receipts are never sent.</summary>
	Never = 0,

	/// <summary>The user is offered to send the receipt.</summary>
	AskPublic = 1,

	/// <summary>Receipts are sent without asking.</summary>
	AlwaysPublic = 2,

	/// <summary>The user is always asked, also for mails that would be answered without asking.</summary>
	AskPublicAlways = 3,
}
